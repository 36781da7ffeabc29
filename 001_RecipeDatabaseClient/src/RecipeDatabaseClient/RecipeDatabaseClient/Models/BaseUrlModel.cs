using Newtonsoft.Json;
using System;

namespace RecipeDatabaseClient.Models
{
    public abstract class BaseUrlModel : BaseModel
    {
        private Uri _url;

        #region Serialization
        [JsonProperty("url")]
        public Uri Url { set { _url = value; } }
        #endregion Serialization
    }
}
