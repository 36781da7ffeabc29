/*
 * Holds the currently active recipe, its detail and a persons count; the recipe and its detail go
 * through set-only properties into private fields.
 */
using RecipeDatabaseClient.Models;

namespace BrileRia.ViewModel
{
    public class ActiveRecipeHandler
    {
        private RecipeDetail _activeRecipeDetail;

        public RecipeDetail ActiveRecipeDetail
        {
            set => _activeRecipeDetail = value;
        }

        public int PersonsOfActualRecipe;

        private Recipe _activeRecipe;

        public Recipe ActiveRecipe
        {
            set => _activeRecipe = value;
        }
    }
}
