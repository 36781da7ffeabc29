/*
 * Favorites filter that keeps many recipe IDs under the favorites key. IDs are added one at a
 * time, or as a list through the second constructor.
 */
using System;
using System.Collections.Generic;

namespace RecipeDatabaseClient.Filters
{
    public partial class FilterFavorites : BaseFilter
    {
        public const string FilterKey = "favorites";
        private readonly bool _multipleAllowed;

        protected override bool Multiple
        {
            get => _multipleAllowed;
        }

        public FilterFavorites()
        {
            _multipleAllowed = true;
        }

        public FilterFavorites(List<string> favorites)
        {
            _multipleAllowed = true;

            // A null list throws before anything is added. Multiple is already true at this point,
            // so the IDs added from the list are all kept.
            if (favorites == null)
                throw new Exception("Null param exception");

            AddFavorites(favorites);
        }

        public void Add(string recipeFavoriteID)
        {
            Add(new KeyValuePair<string, string>("favorites", recipeFavoriteID));
        }
    }
}
