/*
 * Holds the cookware, region, language and message id of a cook-controller message query. Each
 * setter stores its value and also passes it to the base filter's Add under its query key, so a
 * property that is never set adds no pair.
 */
using System.Collections.Generic;

namespace RecipeDatabaseClient.Filters
{
    /// <summary>
    /// Selects the cook-controller messages of a cookware, region and language, and the message with a given id.
    /// </summary>
    public class CookControllerMessageFilter : BaseFilter
    {
        private string _cookwareIdentification;
        private string _regionId;
        private string _languageId;
        /// <summary>
        /// Stays 0 until MessageId is set; the getter then returns 0, yet no message_id pair was
        /// added.
        /// </summary>
        private int _messageId;

        public string CookwareIdentification
        {
            get => _cookwareIdentification;
            // Setting again calls Add once more with the same key.
            set
            {
                _cookwareIdentification = value;
                Add(new KeyValuePair<string, string>("cookware", value));
            }
        }

        public string RegionId
        {
            get => _regionId;
            set
            {
                _regionId = value;
                Add(new KeyValuePair<string, string>("region", value));
            }
        }

        public string LanguageId
        {
            get => _languageId;
            set
            {
                _languageId = value;
                Add(new KeyValuePair<string, string>("language", value));
            }
        }

        public int MessageId
        {
            get => _messageId;
            set
            {
                _messageId = value;
                // The id goes into the query as decimal text; 42 becomes "42".
                Add(new KeyValuePair<string, string>("message_id", value.ToString()));
            }
        }
    }
}
