/*
 * Filter on cook time bounds, sent as time_max and time_min; both bounds can be set together, and
 * setting a bound again replaces its earlier number.
 */
using System.Collections.Generic;

namespace RecipeDatabaseClient.Filters
{
    public class FilterCookTime : BaseFilter
    {
        private const string QueryParamLessEqual = "time_max";
        private const string QueryParamGreaterEqual = "time_min";

        public void LessThanOrEqualTo(int time)
        {
            this.Add(new KeyValuePair<string, string>("time_max", time.ToString()));
        }

        public void GreatherThanOrEqualTo(int time)
        {
            this.Add(new KeyValuePair<string, string>("time_min", time.ToString()));
        }
    }
}
