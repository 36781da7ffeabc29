/*
 * Holds an optional copy of a favorite recipe list; the write-only setter clears the current list
 * and then stores a new copy of the value, or null.
 */
using System.Collections.Generic;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Filters
{
    public class FilterBuilder
    {
        private List<Recipe> _favorites;
        private List<Recipe> _favoriteList
        {
            set
            {
                _favorites?.Clear();
                if (value == null)
                {
                    _favorites = null;
                }
                else
                {
                    _favorites = new List<Recipe>(value);
                }
            }
        }
    }
}
