/*
 * One step of a cooking procedure with its order, label and alternative label, shown in sections
 * by label alone.
 */
using Newtonsoft.Json;
using RecipeDatabaseClient.RecipePresentation;

namespace RecipeDatabaseClient.Models
{
    public class CookStep : JsonModel, ISectionEntry
    {
        private int _order;
        private string _label;
        private string _labelAlternative;


        /// <summary>
        /// Read from "order"; it stays 0 when the key is absent.
        /// </summary>
        [JsonProperty("order")]
        public int Order { get => _order; set => _order = value; }

        [JsonProperty("label")]
        public string Label { get => _label; set => _label = value; }

        [JsonProperty("label_alternative")]
        public string LabelAlternative { get => _labelAlternative; set => _labelAlternative = value; }
        
        public string Title => _label;

        public string TitleAux => null;
        public SectionEntryInfo Info => null;
    }
}
