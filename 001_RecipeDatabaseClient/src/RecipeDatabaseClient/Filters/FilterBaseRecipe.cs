/*
 * Filter that sends base_recipe as the enum's number, so BaseRecipe is sent as 2; a later call
 * replaces an earlier value.
 */
using System.Collections.Generic;

namespace RecipeDatabaseClient.Filters
{
    public class FilterBaseRecipe : BaseFilter
    {
        public const string FilterKey = "base_recipe";

        public void IsBaseRecipe(FilterBaseRecipe.BaseRecipe baseRecipe)
        {
            Add(new KeyValuePair<string, string>("base_recipe", ((int) baseRecipe).ToString()));
        }

        public enum BaseRecipe
        {
            All = 1,
            BaseRecipe = 2,
            Recipe = 3,
        }
    }
}
