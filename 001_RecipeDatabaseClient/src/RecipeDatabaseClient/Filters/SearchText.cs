/*
 * Filter that holds one search key. The text constructor rejects null and stores the text, which
 * ToQueryString later escapes; the empty constructor adds no pair.
 */
using System;
using System.Collections.Generic;

namespace RecipeDatabaseClient.Filters
{
    public class SearchText : BaseFilter
    {
        public const string FilterKey = "search";

      public SearchText()
      {}

        public SearchText(string text)
        {
            if (text == null)
                throw new Exception("Null param exception");
            this.Add(new KeyValuePair<string, string>("search", text));
        }
    }
}
