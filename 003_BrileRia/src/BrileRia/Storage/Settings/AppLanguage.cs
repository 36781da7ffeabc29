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
    }
}
