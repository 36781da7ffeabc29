using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Contains the <see cref="IngredientEntity"/>, preparation and cooking
    /// steps needed to prepare one or multiple recipe(s).
    /// </summary>
    public class RecipePartEntity : BaseModel
    {
        #region HelperTypes

        public enum CategoryKind
        {
            IngredientList,

            Preparation,
            Instruction,
            Serving,
            Hint,

            Note,
            Origin,

            BaseRecipe,

            CombinedCookSetup
        }
        #endregion
        #region Properties

        #region Serialized Properties

        /// <summary>
        /// The order in which the current <see cref="RecipeDatabaseClient.Models.RecipePartEntity"/> must be displayed.
        /// </summary>
        [JsonProperty("order")]
        public int Order
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// The <see cref="CategoryKind"/> of this <see cref="RecipePartEntity"/> instance.
        /// </summary>
        [JsonProperty("category")]
        public CategoryKind? Category
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("category_label")]
        public string CategoryLabel
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// The Recipe part if this instance is a <see cref="CategoryKind.IngredientList"/>, <see cref="CategoryKind.Preparation"/>
        /// or <see cref="CategoryKind.Instruction"/>, otherwise <see langword="null"/>.
        /// </summary>
        [JsonProperty("recipe_part")]
        public string RecipePart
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
        /// The processing steps of this part.
        /// </summary>
        [JsonProperty("steps")]
        public List<CookStep> CookSteps
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("parameters")]
        public List<Parameter> Parameters
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        #endregion

        #endregion
    }
}
