/*
 * Presents a branded product as a section entry: label as title, brand as secondary title, no
 * info.
 */
using Newtonsoft.Json;
using RecipeDatabaseClient.RecipePresentation;

namespace RecipeDatabaseClient.Models
{
    public class Accessory : Product, ISectionEntry
    {
        [JsonProperty("brand")]
        public string Brand { get; set; }

        public string Title => Label;

        public string TitleAux => Brand;

        public SectionEntryInfo Info => null;

      
    }
}
