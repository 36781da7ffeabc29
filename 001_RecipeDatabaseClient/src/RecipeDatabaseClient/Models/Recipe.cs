using System.Collections.Generic;
using RecipeDatabaseClient.RecipePresentation;
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Model containts the important data of a recipe, needed to display an overview over the recipes.
    /// </summary>
    public class Recipe : BaseUrlModel
    {
        /// <summary>
        /// The recipe variant label.
        /// </summary>
        [JsonProperty("label_aux")]
        public string LabelAux { get; set; }

        /// <summary>
        /// The recipe difficulty value in the database standard language. 
        /// </summary>
        [JsonProperty("difficulty_label")]
        public string DifficultyLabel { get; set; }

        /// <summary>
        /// The language independend key to determine label of the recipe difficulty
        /// </summary>
        [JsonProperty("difficulty")]
        public RecipeDifficulty Difficulty { get; set; }

        [JsonProperty("image_big")]
        public Image ImageBig { get; set; }

        [JsonProperty("image_small")]
        public Image ImageSmall { get; set; }

        [JsonProperty("tags")]
        public List<Tag> Tags { get; set; }

        [JsonProperty("base_recipe")]
        public bool BaseRecipe { get; set;}

        [JsonProperty("voiceover_url")]
        public string VoiceoverUrl { get; set; }

        [JsonProperty("video_url")]
        public string VideoUrl { get; set; }

        /// <summary>
        /// Total, active and passive time of the recipe in minutes, where the server gives them.
        /// </summary>
        [JsonProperty("total_time")]
        public int? TotalTime { get; set; }

        [JsonProperty("active_time")]
        public int? ActiveTime { get; set; }

        [JsonProperty("passive_time")]
        public int? PassiveTime { get; set; }

        /// <summary>
        /// The measures the recipe's steps are numbered by, if it has any.
        /// </summary>
        [JsonProperty("measures")]
        public List<string> Measures { get; set; }

        /// <summary>
        /// The image of the recipe.
        /// </summary>
        public Image Image => ImageBig;

        public string LabelHtml { get => Label + (!string.IsNullOrEmpty(LabelAux) ? "<br><span class='recipe-overview-description'<span> (" + LabelAux + ")</span></span>" : string.Empty);}

        public string LabelShortHtml { get => Label; }

        public string LabelRaw { get => Utils.Instance.RemoveHtmlTags(Label); }

        public string LabelAuxRaw { get => Utils.Instance.RemoveHtmlTags(LabelAux); }

        public Recipe()
        {
        }

        /// <summary>
        /// A copy of the recipe.
        /// </summary>
        public Recipe(Recipe recipe)
        {
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(recipe), this);
        }

        /// <summary>
        /// The link of the recipe detail, with the amounts for the given number of persons.
        /// </summary>
        public System.Uri GetLink(int persons)
        {
            return new System.Uri($"{Url}{(string.IsNullOrEmpty(Url.Query) ? "?" : "&")}persons={persons}");
        }
    }
}
