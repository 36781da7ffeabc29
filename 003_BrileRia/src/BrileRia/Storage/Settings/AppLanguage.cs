/*
 * A setting holding the app's language key, "en" by default. Its choices are English and German,
 * and each read of the choices builds a new dictionary and fetches their names through I18nString
 * again.
 */
using System.Collections.Generic;
using BrileRia.I18n;
using RecipeDatabaseClient.Models;

namespace BrileRia.Storage.Settings
{
    public class AppLanguage : SettingKindDict
    {
        public AppLanguage() : base(new KeyValuePair<string, string>("appLanguage", "en")) { }

        public void SetLanguages(Dictionary<string, Region> regions) { }

        public override string Value { get => base.Value; set => base.Value = value; }

        /// <summary>
        /// The languages of the app's texts: language key and its name.
        /// </summary>
        public override Dictionary<string, I18nString> AvailableSettings => new Dictionary<string, I18nString>
        {
            { "en", I18nString.GetInstance().Get("language_en", "English") },
            { "de", I18nString.GetInstance().Get("language_de", "Deutsch") },
        };
    }
}
