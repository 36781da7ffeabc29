/*
 * Holds the id of one recipe the user marked as a favourite; Repository keeps a list of these in
 * JSON.
 */
namespace BrileRia.Storage
{
    public class RecipeFavorite
    {
        string _recipeId;
        public string RecipeID { get => _recipeId; set => _recipeId = value; }
        public RecipeFavorite(string recipeId)
        {
            RecipeID = recipeId;
        }
    }
}
