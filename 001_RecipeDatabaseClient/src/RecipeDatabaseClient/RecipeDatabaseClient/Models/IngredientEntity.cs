using System.Linq;
using Newtonsoft.Json;
using RecipeDatabaseClient.RecipePresentation;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Defining class for ingredient step in the instructions.
    /// </summary>
    public class IngredientEntity : BaseModel, ISectionEntry
    {
        [JsonProperty("order")]
        public int Order { get; set; }

        /// <summary>
        /// May be null. Title and TitleAux both tolerate a missing ingredient.
        /// </summary>
        [JsonProperty("ingredient")]
        public Ingredient Ingredient { get; set; }

        /// <summary>
        /// Information on how to cut the ingredient.<br/>
        /// The client applications might chose to not display this in the instructions.
        /// </summary>
        [JsonProperty("cutting_style")]
        public string CuttingStyle { get; set;}

        /// <summary>
        /// Text information to be displayed after the CuttingStyle but before the ingredient name.<br/>
        /// Exact output format is not defined by the model!<br/>
        /// The client applications might chose to not display this in the instructions.
        /// </summary>
        [JsonProperty("middle_text")]
        public string MiddleText { get; set; }

        [JsonProperty("mise_en_place")]
        public string MiseEnPlace { get; set; }

        #region ISectionEntry

        /// <summary>
        /// Title carries the &lt;b&gt; markup of IngredientHtml, so whatever shows it must render
        /// or strip HTML.
        /// </summary>
        public string Title => IngredientHtml;

        /// <summary>
        /// Amount and Unit are joined with no space between them, so 200 and "g" give "200g". A
        /// null Ingredient gives "". The number is formatted with the current culture, so 0.5 can
        /// become "0,5".
        /// </summary>
        public string TitleAux => Ingredient?.Amount + Ingredient?.Unit;

        public SectionEntryInfo Info => SectionEntryInfo.Ingredient;

        #endregion ISectionEntry

        /// <summary>
        /// A string containing the HTMl-ed formated concatination of <see cref="MiddleText"/>,
        /// <see cref="Ingredient.Identification"/> and <see cref="CuttingStyle"/>. 
        /// </summary>
        public string IngredientHtml => string.Join(" ", new[] { MiddleText, Ingredient?.Label == null ? null : "<b>" + Ingredient.Label + "</b>", CuttingStyle }.Where(it => !string.IsNullOrEmpty(it)));
    }
}
