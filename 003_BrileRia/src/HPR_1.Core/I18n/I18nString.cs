namespace BrileRia.I18n {
  public class I18nString {
    private string _translated;
    private string _identification;
    private string _lastLangcode;
    private bool _enabled;
    private object[] _args;
    private bool _formatWasApplied;

    public I18nString(string identification, params object[] args) {
      this._identification = identification;
      this._args = args;
    }

    public static I18nString String_ComfortHigh => new I18nString("comfort_high");
    public static I18nString String_ComfortLow => new I18nString("comfort_low");
    public static I18nString String_ComfortLowSpeed => new I18nString("comfort_low_speed");
    public static I18nString String_SettingUnknown => new I18nString("setting_unknown");

    /// <summary>
    /// Used for development only, do not use in materials or forms. In release mode, empty strings can be shown.
    /// </summary>
    public bool MarkUntranslated { set => this._enabled = !value; }
  }
}
