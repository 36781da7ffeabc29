using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.RecipePresentation
{
    /// <summary>
    /// A cook setup of a base recipe: one way of cooking it, from a combined cook setup part.
    /// </summary>
    public class CookSetupBaseRecipe : CookSetup
    {
        public CookSetupBaseRecipe(Recipe recipe, RecipeEntity entity, RecipePartEntity recipePartEntity)
            : base(recipe, entity, recipePartEntity.Parameters, recipePartEntity.Order)
        {
            RecipePartEntity = recipePartEntity;
        }

        public RecipePartEntity RecipePartEntity { get; }

        /// <summary>
        /// The recipe the cook setup belongs to, with its details.
        /// </summary>
        public RecipeDetail RecipeDetail => Recipe as RecipeDetail;
    }
}
