/*
 * Tag filter that keeps several values under the tags key, each one the string form of a tag's
 * TagType.
 */
using System.Collections.Generic;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Filters
{
    public class FilterTag : BaseFilter
    {
        private const string QueryParam = "tags";
        private readonly bool _multipleAllowed = true;

        protected override bool Multiple
        {
            get => _multipleAllowed;
        }

        public void Add(Tag tag)
        {
            Add(new KeyValuePair<string, string>("tags", tag.TagType.ToString()));
        }
    }
}
