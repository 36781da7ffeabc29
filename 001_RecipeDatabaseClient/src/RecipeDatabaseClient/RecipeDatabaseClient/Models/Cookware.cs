using Newtonsoft.Json;
using RecipeDatabaseClient.Filters;
using System;
using System.Collections.Generic;

namespace RecipeDatabaseClient.Models
{
    public class Cookware : Product, IFilterTreeItem
    {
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

        #region IFilterTreeItem
        public string Title => Label;

        public Guid? ItemId => Id;

        public Guid? ParentId => null;

        public int TreeId => Convert.ToInt32(this.Id);

        public bool IsComfortType => false;

        public Dictionary<string, string> Pots => null;
        #endregion IFilterTreeItem

    }
}
