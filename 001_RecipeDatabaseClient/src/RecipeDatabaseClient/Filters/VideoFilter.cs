using System.Collections.Generic;

namespace RecipeDatabaseClient.Filters
{
    /// <summary>
    /// Selects the videos whose identification starts with a prefix, of a language and topic, from a version on.
    /// </summary>
    public class VideoFilter : BaseFilter
    {
        /// <summary>
        /// Each key is distinct, so all four pairs are kept, in this order.
        /// </summary>
        public VideoFilter(string identificationPrefix, string language, string topic, int minimumVersion)
        {
            Add(new KeyValuePair<string, string>("identification_startswith", identificationPrefix));
            Add(new KeyValuePair<string, string>("language", language));
            Add(new KeyValuePair<string, string>("topic", topic));
            Add(new KeyValuePair<string, string>("min_version", minimumVersion.ToString()));
        }
    }
}
