using System.Collections.Generic;
using BrileRia.I18n;
using RecipeDatabaseClient.Models;

namespace BrileRia.Storage.Settings
{
    public class Pot : SettingKindDict
    {
        private bool _currentlyUsedToCook;
        public Pot() : base(new KeyValuePair<string, string>("pot", false.ToString())) { }

        public bool CurrentlyUsedToCook { get; set; }

        public void UpdateChoosablePots(Dictionary<string, I18nString> pots) { }

        public float LitersOfPot { get; }
        public bool IsDuromatic { get; }
        public bool IsComfortType { get; }
    }
}
