/*
 * Carries one of two app visibility states, set through a write-only property.
 */
namespace BrileRia.Messages {
  public class SystemMessage {
    public enum Visibility {
      WillEnterForeground,
      DidEnterBackground
    }

    private Visibility appVisibility;
    public Visibility AppVisibility { set => this.appVisibility = value; }
  }
}
