/*
 * Difficulty filter with an exact value, an upper bound and a lower bound under three separate
 * keys. Each key holds one value, so repeating a call replaces that value. The value sent is
 * whatever RecipeDifficulty's ToString returns.
 */
using System.Collections.Generic;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Filters
{
    public class FilterDifficulty : BaseFilter
    {
        private const string QueryParamEqual = "difficulty";
        private const string QueryParamLessEqual = "difficulty_max";
        private const string QueryParamGreaterEqual = "difficulty_min";

        public void EqualTo(RecipeDifficulty difficulty)
        {
            Add(new KeyValuePair<string, string>("difficulty", difficulty.ToString()));
        }

        public void LessThanOrEqualTo(RecipeDifficulty difficulty)
        {
            Add(new KeyValuePair<string, string>("difficulty_max", difficulty.ToString()));
        }

        public void GreatherThanOrEqualTo(RecipeDifficulty difficulty)
        {
            Add(new KeyValuePair<string, string>("difficulty_min", difficulty.ToString()));
        }
    }
}
