using System.Collections.Generic;

namespace RecipeDatabaseClient.Filters
{
    public partial class FilterFavorites
    {
        /// <summary>
        /// Adds each of the given favourite recipe ids to the filter.
        /// </summary>
        public void AddFavorites(List<string> favorites)
        {
            foreach (string favorite in favorites)
            {
                // Each id goes through this filter's own Add. An empty list adds nothing.
                Add(favorite);
            }
        }
    }
}
