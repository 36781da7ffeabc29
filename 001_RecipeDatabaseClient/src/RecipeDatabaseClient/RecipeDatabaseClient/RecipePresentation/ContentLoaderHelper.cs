using System;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.RecipePresentation
{
    /// <summary>
    /// Texts of the recipe presentation taken from the recipe parts.
    /// </summary>
    public static class ContentLoaderHelper
    {
        /// <summary>
        /// The title of a category: the label the server gives the part's category.
        /// </summary>
        public static string GetTitle(ITranslationProvider i18nProvider, RecipePartEntity recipePartEntity)
        {
            return recipePartEntity.CategoryLabel ?? recipePartEntity.Category?.ToString();
        }

        /// <summary>
        /// The bullet of a category: the name of the recipe part, or an empty text if it has none.
        /// </summary>
        public static string GetBullet(ITranslationProvider i18nProvider, RecipePartEntity recipePartEntity)
        {
            return recipePartEntity.RecipePart ?? string.Empty;
        }

        /// <summary>
        /// Joins a value and its unit for display under the given title.
        /// </summary>
        public static Tuple<string, string> CombineForDisplay(string title, string value, string unit)
        {
            return Tuple.Create(title, string.IsNullOrEmpty(unit) ? value : value + " " + unit);
        }
    }
}
