using System.Collections.Generic;
using System.Linq;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Filters
{
    public partial class BaseFilter
    {
        /// <summary>
        /// The parameters the filter tree and the recipe filter set: search text, checked tags and cookware,
        /// difficulty, duration, the kind of recipes and the favourites.
        /// </summary>
        public FilterParams FilterParams { get; set; } = new FilterParams();

        /// <summary>
        /// The page size of the query.
        /// </summary>
        public PagingParams PagingParams
        {
            // Paging lives in FilterParams, so replacing FilterParams also replaces the paging.
            get => FilterParams.PagingParams;
            set => FilterParams.PagingParams = value;
        }

        internal IEnumerable<KeyValuePair<string, string>> Pairs()
        {
            // Only this filter's own pairs, not those of FilterParams.
            return _filters ?? new List<KeyValuePair<string, string>>();
        }
    }

    /// <summary>
    /// The parameters of a recipe query, sent through the filters of this namespace.
    /// </summary>
    public class FilterParams
    {
        public string SearchString { get; set; }

        /// <summary>
        /// What the user chose: tags, cookware, difficulty, duration.
        /// </summary>
        public UserFilters UserFilters { get; set; } = new UserFilters();

        /// <summary>
        /// What stays when the user's choice is cleared: the kind of recipes and the favourites.
        /// </summary>
        public FilterParams PersistentFilter { get; set; }

        public PagingParams PagingParams { get; set; } = new PagingParams();

        /// <summary>
        /// Pairs come out in this order: search, tags, cookware, difficulty, duration, kind,
        /// favourites. ToQueryString keeps that order.
        /// </summary>
        internal IEnumerable<KeyValuePair<string, string>> Pairs()
        {
            var filters = new List<BaseFilter>();
            if (!string.IsNullOrEmpty(SearchString))
                filters.Add(new SearchText(SearchString));
            foreach (var tag in UserFilters.Items.OfType<Tag>())
            {
                // One FilterTag per tag, so every checked tag becomes its own "tags" pair.
                var filter = new FilterTag();
                filter.Add(tag);
                filters.Add(filter);
            }
            // The cookware filter is always added, even when no cookware is checked.
            var cookware = new FilterCookware();
            foreach (var item in UserFilters.Items.OfType<Cookware>())
                cookware.Add(item);
            filters.Add(cookware);
            // -1 (DefaultFilter) means any difficulty. Otherwise the bar index is cast to
            // RecipeDifficulty.
            if (UserFilters.Difficulty >= 0)
            {
                var difficulty = new FilterDifficulty();
                difficulty.EqualTo((RecipeDifficulty)UserFilters.Difficulty);
                filters.Add(difficulty);
            }
            if (UserFilters.Duration >= 0)
            {
                var time = new FilterCookTime();
                // The index is clamped to the last entry: duration 1 gives 30 minutes, and 4 or
                // more gives 120.
                time.LessThanOrEqualTo(UserFilters.DurationMinutes[System.Math.Min(UserFilters.Duration, UserFilters.DurationMinutes.Length - 1)]);
                filters.Add(time);
            }
            // The kind and the favourites are sent only when a persistent part is set.
            if (PersistentFilter != null)
            {
                var kind = new FilterBaseRecipe();
                // The kind filter is added even when the kind is All.
                kind.IsBaseRecipe(PersistentFilter.UserFilters.Kind);
                filters.Add(kind);
                // Null and false both leave the favourites out.
                if (PersistentFilter.UserFilters.UserFavorites == true)
                    filters.Add(new FilterFavorites(PersistentFilter.UserFilters.Favorites));
            }
            return filters.SelectMany(filter => filter.Pairs());
        }
    }

    /// <summary>
    /// The user's choice of a recipe query.
    /// </summary>
    public class UserFilters
    {
        /// <summary>
        /// The most minutes a recipe takes for each duration of the duration bar.
        /// </summary>
        public static readonly int[] DurationMinutes = { 15, 30, 60, 120 };

        /// <summary>
        /// The checked tags and cookware of the filter tree.
        /// </summary>
        public List<IFilterTreeItem> Items { get; set; } = new List<IFilterTreeItem>();

        /// <summary>
        /// The index of the difficulty bar, -1 for any.
        /// </summary>
        public int Difficulty { get; set; } = DefaultFilter.Difficulty;

        /// <summary>
        /// The index of the duration bar, -1 for any.
        /// </summary>
        public int Duration { get; set; } = DefaultFilter.Duration;

        /// <summary>
        /// All by default, so every kind of recipe is listed.
        /// </summary>
        public FilterBaseRecipe.BaseRecipe Kind { get; set; } = FilterBaseRecipe.BaseRecipe.All;

        /// <summary>
        /// Whether only the favourites are listed; null when not chosen.
        /// </summary>
        public bool? UserFavorites { get; set; }

        /// <summary>
        /// The ids of the favourite recipes.
        /// </summary>
        public List<string> Favorites { get; set; } = new List<string>();
    }

    /// <summary>
    /// The page size of a query.
    /// </summary>
    public class PagingParams
    {
        public int Limit { get; set; }
    }

    /// <summary>
    /// The values of a filter nothing is chosen in.
    /// </summary>
    public static class DefaultFilter
    {
        /// <summary>
        /// -1 fails the "&gt;= 0" checks in FilterParams.Pairs, so no difficulty or duration pair
        /// is sent.
        /// </summary>
        public const int Difficulty = -1;
        public const int Duration = -1;
    }

    /// <summary>
    /// Which of the lists (all recipes, favourites) the filter is active in.
    /// </summary>
    public class FilterAllRecipesActive
    {
        public bool FavoritesActive { get; set; }

        public bool RecipesActive { get; set; }
    }
}
