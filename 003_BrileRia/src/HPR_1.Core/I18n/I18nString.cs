namespace BrileRia.I18n {
  public class I18nString {
    private string _translated;
    private string _identification;
    private string _lastLangcode;
    private bool _enabled;
    private object[] _args;
    private bool _formatWasApplied;

    public I18nString(string identification, params object[] args) {
    }

    /// <summary>
    /// Used for development only, do not use in materials or forms. In release mode, empty strings can be shown.
    /// </summary>
    public bool MarkUntranslated { set => this._enabled = !value; }
  }
}
