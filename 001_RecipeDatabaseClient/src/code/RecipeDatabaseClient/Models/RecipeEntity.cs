using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using RecipeDatabaseClient.Filters;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// A recipe
    /// </summary>
    public class RecipeEntity : BaseModel
    {
        #region Properties

        #region Serialized Properties

        /// <summary>
        /// The number of persons depending on the number of ingredients and their quantity.
        /// </summary>
        [JsonProperty("persons")]
        public int Persons
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// The number of persons calculated by the server.
        /// </summary>
        [JsonProperty("persons_calculated")]
        public float PersonsCalculated
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }


        /// <summary>
        /// defines if the person number is variable
        /// </summary>
        [JsonProperty("variable_person_number")]
        public bool VariablePersonNumber
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("show_base_recipe_header")]
        public bool ShowBaseRecipeHeader
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("total_time_minutes")]
        public int TotalTimeMinutes
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Preparation time in minutes if available, otherwise <see langword="null"/>.
        /// </summary>
        [JsonProperty("preparation_time_minutes")]
        public int? PreparationTimeMinutes
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// The <see cref="Cookware"/> supported by the recipe.
        /// </summary>
        [JsonProperty("supported_cookware")]
        public List<Cookware> SupportedCookware
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// The <see cref="Accessory"/> related to the recipe.
        /// </summary>
        [JsonProperty("accessories")]
        public List<Accessory> Accessories
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// All <see cref="IngredientEntity"/>.
        /// </summary>
        [JsonProperty("ingredient_entities")]
        public List<IngredientEntity> IngredientEntities
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// All <see cref="RecipeDatabaseClient.Models.RecipePartEntity"/>.
        /// </summary>
        [JsonProperty("recipe_part_entities")]
        public List<RecipePartEntity> RecipePartEntities
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("energy_to_show")]
        public string EnergyToShow
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("energy_kj")]
        public int? Energy // in kilojoules
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("carbohydrates")]
        public int? Carbohydrates
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("sugar")]
        public int? Sugar
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("protein")]
        public int? Protein
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("fat")]
        public int? Fat
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        #endregion

        #region NotSerialized Properties

        /// <summary>
        /// Returns the total <see cref="RecipeDuration"/> of the recipe.
        /// </summary>
        public RecipeDuration TotalRecipeDuration { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Returns the preparation <see cref="RecipeDuration"/> of the recipe.
        /// </summary>
        public RecipeDuration PreparationRecipeDuration { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// The recipe <see cref="RecipePartEntity.CategoryKind.Note"/>.
        /// </summary>
        public string Note { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        
        /// <summary>
        /// The recipe <see cref="RecipePartEntity.CategoryKind.Origin"/>.
        /// </summary>
        public string Origin { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        #endregion

        #endregion
    }
}
