using System;
using RecipeDatabaseClient.Filters;

namespace RecipeDatabaseClient.Helpers
{
    /// <summary>
    /// The state of the recipe search that the lists share.
    /// </summary>
    public static class RecipeDbHelper
    {
        public static class SearchRecipeContext
        {
            /// <summary>
            /// Which lists the last filtering was active in.
            /// </summary>
            public static FilterAllRecipesActive FilterActive { get; set; }
        }
    }

    public static class PagingHelper
    {
        /// <summary>
        /// One page that holds all cookware.
        /// </summary>
        public static PagingParams AllCookwares => new PagingParams { Limit = 1000 };
    }

    public static class Guard
    {
        public static void NotNull(object value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
        }
    }
}
