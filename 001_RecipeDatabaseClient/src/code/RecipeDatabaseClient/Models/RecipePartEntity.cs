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

            BaseRecipe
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
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// The <see cref="CategoryKind"/> of this <see cref="RecipePartEntity"/> instance.
        /// </summary>
        [JsonProperty("category")]
        public CategoryKind? Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("category_label")]
        public string CategoryLabel
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// The Recipe part if this instance is a <see cref="CategoryKind.IngredientList"/>, <see cref="CategoryKind.Preparation"/>
        /// or <see cref="CategoryKind.Instruction"/>, otherwise <see langword="null"/>.
        /// </summary>
        [JsonProperty("recipe_part")]
        public string RecipePart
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
        /// The processing steps of this part.
        /// </summary>
        [JsonProperty("steps")]
        public List<CookStep> CookSteps
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("parameters")]
        public List<Parameter> Parameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        #endregion

        #endregion
    }
}
