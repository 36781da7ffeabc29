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
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// The number of persons calculated by the server.
        /// </summary>
        [JsonProperty("persons_calculated")]
        public float PersonsCalculated
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }


        /// <summary>
        /// defines if the person number is variable
        /// </summary>
        [JsonProperty("variable_person_number")]
        public bool VariablePersonNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("show_base_recipe_header")]
        public bool ShowBaseRecipeHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("total_time_minutes")]
        public int TotalTimeMinutes
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// Preparation time in minutes if available, otherwise <see langword="null"/>.
        /// </summary>
        [JsonProperty("preparation_time_minutes")]
        public int? PreparationTimeMinutes
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// The <see cref="Cookware"/> supported by the recipe.
        /// </summary>
        [JsonProperty("supported_cookware")]
        public List<Cookware> SupportedCookware
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// The <see cref="Accessory"/> related to the recipe.
        /// </summary>
        [JsonProperty("accessories")]
        public List<Accessory> Accessories
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// All <see cref="IngredientEntity"/>.
        /// </summary>
        [JsonProperty("ingredient_entities")]
        public List<IngredientEntity> IngredientEntities
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// All <see cref="RecipeDatabaseClient.Models.RecipePartEntity"/>.
        /// </summary>
        [JsonProperty("recipe_part_entities")]
        public List<RecipePartEntity> RecipePartEntities
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("energy_to_show")]
        public string EnergyToShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("energy_kj")]
        public int? Energy // in kilojoules
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("carbohydrates")]
        public int? Carbohydrates
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("sugar")]
        public int? Sugar
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("protein")]
        public int? Protein
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("fat")]
        public int? Fat
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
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
