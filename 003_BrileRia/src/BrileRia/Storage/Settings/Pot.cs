/*
 * A pot setting, "False" by default, whose name is the localized pot label followed by the pot's
 * one-based position in the repository's pot list. For example, the third pot gets the label
 * followed by 3, while a pot not in that list gets 0, because IndexOf returns -1.
 */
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

        /// <summary>
        /// The name of the pot: its number among the pots.
        /// </summary>
        public string GetName() => $"{I18nString.GetInstance().Get("Global_Pot_Label", "Pot")} {Pots.All().IndexOf(this) + 1}";
    }
}
