namespace BrileRia.Storage
{
    using System.Collections.Generic;
    using BrileRia.I18n;

    /// <summary>
    /// Simple boolean setting.
    /// </summary>
    public class BooleanSettingKindDict : SettingKindDict
    {
        public virtual bool Enabled { set => this.Boolean = value; }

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
