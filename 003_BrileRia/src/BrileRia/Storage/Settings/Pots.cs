/*
 * Keeps the user's pots in a nested setting list and stores them as one JSON array of the pots'
 * own values. AddPot and DeletePot change the list and the registration of the pot together, then
 * raise a change of Value so that observers see the new JSON. The static All returns the
 * repository instance's pots, which Pot also uses to number itself.
 */
using System.Collections.Generic;
using System.Linq;
using BrileRia.I18n;
using RecipeDatabaseClient.Models;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace BrileRia.Storage.Settings
{
    public class Pots : NestedSettingKindDict<Pot>
    {
        private List<Cookware> _relatedCookwares;
        private static Dictionary<string, I18nString> _choosablePots;

        public Pots() : base(new KeyValuePair<string, string>("pots", string.Empty)) { }

        public List<Cookware> RelatedCookwares { get; private set; }

        public static Dictionary<string, I18nString> ChoosablePots { get; private set; }

        public ObservableCollection<Pot> ListOfPots { get; }

        public void SetPots(List<Cookware> cookwares) { }

        public void GetCookware(Pot pot, out Cookware cookware, out CookwareVariation variation)
        {
            cookware = default;
            variation = default;
        }

        /// <summary>
        /// The pots of the repository.
        /// </summary>
        public static ObservableCollection<Pot> All() => Repository.Instance.Pots.NestedSettings;

        public void AddPot(Pot pot)
        {
            NestedSettings.Add(pot);
            RegisterSetting(pot);
            OnPropertyChanged(nameof(Value));
        }

        public void DeletePot(Pot pot)
        {
            UnRegisterSetting(pot);
            NestedSettings.Remove(pot);
            OnPropertyChanged(nameof(Value));
        }

        /// <summary>
        /// The stored form of the pots: the values of the pots as JSON; set, it adds the pots stored.
        /// </summary>
        public override string Value
        {
            get => JsonConvert.SerializeObject(NestedSettings.Select(pot => pot.Value));
            set
            {
                // JSON "null" adds no pots. The pots that are read are added to those already held
                // without clearing them first, and each AddPot raises its own change of Value.
                foreach (var potValue in JsonConvert.DeserializeObject<List<string>>(value) ?? new List<string>())
                    AddPot(new Pot { Value = potValue });
            }
        }

        /// <summary>
        /// Matches on the numbered name, such as the label followed by 2, and returns null when no
        /// pot matches.
        /// </summary>
        public Pot PotWith(string name) => NestedSettings.FirstOrDefault(pot => pot.GetName() == name);
    }
}
