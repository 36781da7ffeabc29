/*
 * Collects key/value pairs for a recipe query and joins them, together with the pairs from
 * FilterParams, into one escaped query string. Subclasses add pairs through Add. When Multiple is
 * false, a key keeps one value and a new value replaces the old one; when it is true, repeated
 * keys are all kept.
 */
using System.Collections.Generic;
using System.Linq;

namespace RecipeDatabaseClient.Filters
{
    public partial class BaseFilter
    {
        private List<KeyValuePair<string, string>> _filters;
        private readonly bool _multiple;
        public bool AnyFilterSet => _filters != null && _filters.Count != 0 || FilterParams.Pairs().Any();
        public int FilterCount => _filters?.Count ?? 0;

        protected virtual bool Multiple
        {
            get => _multiple;
        }

        /// <summary>
        /// The filters as the query string the server reads, e.g. <c>search=soup&amp;favorites=1</c>.
        /// </summary>
        public string ToQueryString()
        {
            return string.Join("&", (_filters ?? new List<KeyValuePair<string, string>>()).Concat(FilterParams.Pairs())
                .Select(kv => $"{System.Uri.EscapeDataString(kv.Key)}={System.Uri.EscapeDataString(kv.Value)}"));
        }

        public void Reset()
        {
            if (_filters != null)
                _filters.Clear();
            // Setting the list to null makes FilterCount read 0, and the next Add creates a new
            // list.
            _filters = null;
        }

        protected void Add(KeyValuePair<string, string> kv)
        {
            if (_filters == null)
                _filters = new List<KeyValuePair<string, string>>();

            if (!Multiple && _filters != null)
            {
                KeyValuePair<string, string> kvp = _filters.FirstOrDefault(i => i.Key == kv.Key);
                // A default pair has a null key, so a non-null key means this key is already
                // stored. Example: with search=soup stored, adding search=soup returns at once,
                // while adding search=stew removes the old pair and appends the new one at the
                // end.
                if (kvp.Key != null)
                {
                    if (!(kvp.Value != kv.Value))
                        return;
                    _filters.Remove(kvp);
                }
            }

            if (_filters != null)
                _filters.Add(kv);
        }
    }
}
