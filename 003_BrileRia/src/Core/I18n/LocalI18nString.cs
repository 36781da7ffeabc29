namespace BrileRia.I18n {
  /// <summary>
  /// Provides translated strings from resource files available when offline.
  /// </summary>
  public class LocalI18nString {
    private readonly string _key;
    private readonly string _fallback;

    public LocalI18nString(string key, string fallback = null) {
    }
  }
}
