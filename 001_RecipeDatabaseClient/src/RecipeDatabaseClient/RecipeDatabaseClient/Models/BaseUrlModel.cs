/*
 * Adds a URL, read from the "url" JSON key, to the common record fields.
 */
using Newtonsoft.Json;
using System;

namespace RecipeDatabaseClient.Models
{
    public abstract class BaseUrlModel : BaseModel
    {
        private Uri _url;

        #region Serialization
        [JsonProperty("url")]
        public Uri Url { get { return _url; } set { _url = value; } }
        #endregion Serialization
    }
}
