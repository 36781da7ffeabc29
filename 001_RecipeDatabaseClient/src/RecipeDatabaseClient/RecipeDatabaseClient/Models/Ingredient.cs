using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// This model contains the information for the actual ingredient.<br/>
    /// Same actual ingredients are linked with each other. Actual ingredients get their name assigned (in different languages) in a different model.<br/>
    /// the <see cref="Identification"/>-parameter gets you in touch with that model and tell you which name to use in a specific language.
    /// </summary>
    public class Ingredient : BaseModel
    {
        /// <summary>
        /// Key to access the ingredient language information.<br/>
        /// The referenced model gives you a map with the necessary output for the in the app set
        /// language.<br/>
        /// Identification is a constant over different languages, recipes and databases.
        /// </summary>
        [JsonProperty("unit_identification")]
        public string UnitIdentification { get; set; }

        /// <summary>
        /// Public setter but internal getter, so code outside this assembly reads the amount only
        /// through IngredientEntity.TitleAux.
        /// </summary>
        [JsonProperty("amount")]
        public float Amount { internal get; set; }

        /// <summary>
        /// The Measurement unit for <see cref="Amount"/>
        /// </summary>
        [JsonProperty("unit")]
        public string Unit { internal get; set; }
    }
}
