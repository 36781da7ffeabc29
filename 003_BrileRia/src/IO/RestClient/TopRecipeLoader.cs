using BrileRia.Services;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.Models;

namespace BrileRia.ViewModel.MainVM
{
    /// <summary>
    /// The first page of the recipes of a filter, with the filter and the service it came from.
    /// </summary>
    public class TopRecipeLoader
    {
        public TopRecipeLoader(PagedResult<Recipe> page)
        {
            Page = page;
        }

        public PagedResult<Recipe> Page { get; }

        public BaseFilter Filter { get; private set; }

        public IRestService RestService { get; private set; }

        /// <summary>
        /// Makes the page the top of the recipes of the filter.
        /// </summary>
        public void CreateRecipeTree(BaseFilter filter, IRestService restService)
        {
            Filter = filter;
            RestService = restService;
        }

        /// <summary>
        /// Whether the filter lists only the favourites.
        /// </summary>
        public static bool FavoriteActive(BaseFilter filter)
        {
            return filter?.FilterParams.PersistentFilter?.UserFilters.UserFavorites == true;
        }
    }
}
