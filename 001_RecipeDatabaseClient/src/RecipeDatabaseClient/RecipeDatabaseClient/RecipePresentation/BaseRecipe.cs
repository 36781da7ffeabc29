using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.RecipePresentation
{
    /// <summary>
    /// The section of a base recipe: the part that the recipe's variants share.
    /// </summary>
    public class BaseRecipe : Section
    {
        public BaseRecipe(Recipe recipe, ITranslationProvider i18nProvider, RecipePartEntity recipePartEntity)
            : base(recipe, i18nProvider, recipePartEntity)
        {
        }
    }
}
