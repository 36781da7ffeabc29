namespace BrileRia.Storage
{
    public class CookwareFavoriteOfRecipe
    {
        private string recipeId;
        private string cookwareId;

        public string RecipeID { set => recipeId = value; }

        public string CookwareID { set => cookwareId = value; }

        public CookwareFavoriteOfRecipe(string recipeId, string cookwareId)
        {
            this.recipeId = recipeId;
            this.cookwareId = cookwareId;
        }
    }
}
