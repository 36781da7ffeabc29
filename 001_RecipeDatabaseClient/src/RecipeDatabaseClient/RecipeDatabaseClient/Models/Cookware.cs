using Newtonsoft.Json;
using RecipeDatabaseClient.Filters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RecipeDatabaseClient.Models
{
    public class Cookware : Product, IFilterTreeItem
    {
        /// <summary>
        /// Stays null until set or deserialized, so callers must handle a null list.
        /// </summary>
        private List<CookwareVariation> _variations = null;
        private int _totalRecipes = 0;
        private int _order = 0;
        private bool _appSettings = false;

        [JsonProperty("variations")]
        public List<CookwareVariation> Variations { get => _variations; set => _variations = value; }

        [JsonProperty("total_recipes")]
        public int TotalRecipes { get => _totalRecipes; set => _totalRecipes = value; }

        [JsonProperty("order")]
        public int Order { get => _order; set => _order = value; }

        [JsonProperty("app_settings")]
        public bool AppSettings { get => _appSettings; set => _appSettings = value; }

        /// <summary>
        /// The kind of cookware, one flag of <see cref="CookwareType"/>; the recipe filter sends its bit number.
        /// </summary>
        [JsonProperty("type")]
        public CookwareType Type { get; set; }

        /// <summary>
        /// The id of the norwegian pot (the Durotherm thermal pot) that the cook setups of recipes cooked without
        /// pressure get as their cookware.
        /// </summary>
        public static readonly Guid NorwegianPotId = new Guid("00000000-0000-0000-0000-0000000000c9");

        /// <summary>
        /// True for the pressure cookers.
        /// </summary>
        public bool IsPressureCook => DoesIntersectIn(CookwareType.DuromaticComfort, CookwareType.DuromaticCooker, CookwareType.DuromaticFryingPan);

        /// <summary>
        /// True if the cookware is of one of the given types.
        /// </summary>
        public bool DoesIntersectIn(params CookwareType[] types)
        {
            // Flags test: true when Type shares at least one bit with any given type. An empty
            // list, or a Type of zero, always gives false.
            return types.Any(type => (Type & type) != 0);
        }

        /// <summary>
        /// The text that names the cookware.
        /// </summary>
        public string Text => Label;

        #region IFilterTreeItem
        public string Title => Label;

        public Guid? ItemId => Id;

        /// <summary>
        /// Always null, so every cookware sits at the root of the filter tree.
        /// </summary>
        public Guid? ParentId => null;

        /// <summary>
        /// Folds the 128-bit id into an int, so two different ids can give the same TreeId.
        /// </summary>
        public int TreeId => this.Id.GetHashCode();

        public bool IsComfortType => false;

        /// <summary>
        /// Always null for cookware.
        /// </summary>
        public Dictionary<string, string> Pots => null;
        #endregion IFilterTreeItem

    }
}
