namespace BrileRia.I18n {
  using System.Collections.Generic;
  using System.IO;
  using BrileRia.Storage;
  using Newtonsoft.Json;

  public class I18nString {
    private const string DefaultLanguage = "en";
    private static I18nString _instance;
    private static Dictionary<string, Dictionary<string, string>> _strings;
    private string _fallback;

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

    /// <summary>
    /// Each access builds a new instance, so each one caches its own text.
    /// </summary>
    public static I18nString String_ComfortHigh => new I18nString("comfort_high");
    public static I18nString String_ComfortLow => new I18nString("comfort_low");
    public static I18nString String_ComfortLowSpeed => new I18nString("comfort_low_speed");
    public static I18nString String_SettingUnknown => new I18nString("setting_unknown");

    /// <summary>
    /// Used for development only, do not use in materials or forms. In release mode, empty strings can be shown.
    /// </summary>
    public bool MarkUntranslated { set => this._enabled = !value; }

    /// <summary>
    /// The app's one text source: the strings of the app language (setting AppLanguage) from the strings file
    /// shipped with the app (I18n/strings.json), English where the language lacks a key.
    /// </summary>
    public static I18nString GetInstance() => _instance ?? (_instance = new I18nString(null));

    /// <summary>
    /// The text of the key, translated when it is shown, or the fallback where no language has the key.
    /// </summary>
    public I18nString Get(string identification, string fallback = null) => new I18nString(identification) { _fallback = fallback };

    /// <summary>
    /// The text of the key in the app language, or the fallback where no language has the key.
    /// </summary>
    public string StringForKey(string key, string fallback = null) {
      var strings = Strings();
      var language = Repository.Instance?.AppLanguage?.Value ?? DefaultLanguage;
      // A null key skips both lookups. The app language is tried first, then English.
      if (key != null && strings.TryGetValue(language, out var texts) && texts.TryGetValue(key, out var text))
        return text;
      if (key != null && strings.TryGetValue(DefaultLanguage, out texts) && texts.TryGetValue(key, out text))
        return text;
      // With no fallback the key itself is shown. A null key with no fallback gives null.
      return fallback ?? key;
    }

    public override string ToString() {
      var language = Repository.Instance?.AppLanguage?.Value ?? DefaultLanguage;
      // The text is looked up again when the app language changes. The flag is reset so that the
      // arguments go into the fresh text.
      if (this._translated == null || this._lastLangcode != language) {
        this._translated = GetInstance().StringForKey(this._identification, this._fallback);
        this._lastLangcode = language;
        this._formatWasApplied = false;
      }
      // string.Format runs once per resolved text, and its result replaces the cached text. The
      // flag stops it from running again on text that is already formatted. Example: "{0} persons"
      // with argument 4 gives "4 persons", which later calls return as it is.
      if (!this._formatWasApplied && this._args != null && this._args.Length > 0) {
        this._translated = string.Format(this._translated, this._args);
        this._formatWasApplied = true;
      }
      return this._translated;
    }

    /// <summary>
    /// A null text converts to null.
    /// </summary>
    public static implicit operator string(I18nString text) => text?.ToString();

    /// <summary>
    /// A text as it is, shown in every language.
    /// </summary>
    public static implicit operator I18nString(string text) => text == null ? null : new I18nString(null) { _fallback = text };

    private static Dictionary<string, Dictionary<string, string>> Strings() {
      if (_strings == null) {
        // The strings file must be embedded under exactly this name. It is read once and then
        // shared by every instance.
        using (var stream = typeof(I18nString).Assembly.GetManifestResourceStream("BrileRia.I18n.strings.json"))
        using (var reader = new StreamReader(stream)) {
          _strings = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(reader.ReadToEnd());
        }
      }
      return _strings;
    }
  }
}
