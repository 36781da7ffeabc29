/*
 * Pairs a recipe id with a cookware id; the constructor sets both, and the properties let either
 * one be replaced later.
 */
namespace BrileRia.Storage
{
    public class CookwareFavoriteOfRecipe
    {
        private string recipeId;
        private string cookwareId;

        public string RecipeID { get => recipeId; set => recipeId = value; }

        public string CookwareID { get => cookwareId; set => cookwareId = value; }

        public CookwareFavoriteOfRecipe(string recipeId, string cookwareId)
        {
            this.recipeId = recipeId;
            this.cookwareId = cookwareId;
        }
    }
}
