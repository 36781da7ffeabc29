/*
 * Carries a cooktop and a zone, each settable through a write-only property with no getter.
 */
using BrileRia.Core.Cooktop;

namespace BrileRia.Messages {
  public class CooktopMessage {
    private BaseCooktop cooktop;
    public BaseCooktop Cooktop { set => this.cooktop = value; }

    private Zone hotplate;
    public Zone Zone { set => this.hotplate = value; }
  }
}
