using System.Collections.Generic;
using System.Linq;
using BrileRia.Storage;
using RecipeDatabaseClient.Models;

namespace BrileRia.ViewModel.RecipeVM
{
    /// <summary>
    ///     The cookware of the recipe the chooser offers, and the one kept as chosen for it.
    /// </summary>
    public partial class CookwareChooserHandler
    {
        /// <summary>
        ///     The cookware the recipe is cooked in, each once, in its order.
        /// </summary>
        private List<Cookware> GetChoosableCookwaresFromRecipeDetail(RecipeDetail recipeDetail)
        {
            return recipeDetail.AllSupportedCookware.GroupBy(cookware => cookware.Id).Select(same => same.First()).OrderBy(cookware => cookware.Order).ToList();
        }

        /// <summary>
        ///     The cookware kept as chosen for the recipe, among the recipe's; <c>null</c> if none is kept.
        /// </summary>
        private Cookware FavoriteCookware
        {
            get
            {
                var cookwareId = Repository.Instance.RecipeCookwareFavorites.FirstOrDefault(favorite => favorite.RecipeID == _recipeDetail.Id.ToString())?.CookwareID;
                return GetChoosableCookwaresFromRecipeDetail(_recipeDetail).FirstOrDefault(cookware => cookware.Id.ToString() == cookwareId);
            }
        }

        /// <summary>
        ///     Stops taking the chooser's choices.
        /// </summary>
        public void Cleanup()
        {
            _chooser.ChoseCookwareEvent = null;
        }
    }
}
