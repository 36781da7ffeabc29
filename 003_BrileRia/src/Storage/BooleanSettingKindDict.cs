namespace BrileRia.Storage
{
    using System.Collections.Generic;
    using BrileRia.I18n;

    /// <summary>
    /// Simple boolean setting.
    /// </summary>
    public class BooleanSettingKindDict : SettingKindDict
    {
        /// <summary>
        /// Write-only; it stores the same text as Boolean.
        /// </summary>
        public virtual bool Enabled { set => this.Boolean = value; }

        public BooleanSettingKindDict(KeyValuePair<string, string> pair) : base(pair) { }

        /// <summary>
        /// The stored value as a boolean: one of the keys of <see cref="TrueFalse"/>.
        /// </summary>
        public bool Boolean { get => Value == true.ToString(); set => Value = value.ToString(); }

        /// <summary>
        /// Built anew on every read; the keys come from bool.ToString(), so they match Value.
        /// </summary>
        private static Dictionary<string, I18nString> TrueFalse
        {
            get => new Dictionary<string, I18nString>()
            {
                { true.ToString(), Require("On") },
                { false.ToString(), Require("Off") },
            };
        }
    }
}
