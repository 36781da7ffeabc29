using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    public class Feedback
    {
        private string _name;
        private string _email;
        private string _message;
        private string _appVersionInfo;
        private string _recipientKey;

        #region Serialization  
        [JsonProperty("name")]
        public string Name { get => _name; set => _name = value; }
        [JsonProperty("email")]
        public string Email { get => _email; set => _email = value; }
        [JsonProperty("message")]
        public string Message { get => _message; set => _message = value; }
        [JsonProperty("app_version_info")]
        public string AppVersionInfo { get => _appVersionInfo; set => _appVersionInfo = value; }
        [JsonProperty("recipient_key")]
        public string RecipientKey { get => _recipientKey; set => _recipientKey = value; }
        #endregion Serialization

        /// <summary>
        /// Identifies the feedback in the app.
        /// </summary>
        [JsonIgnore]
        public string Id { get; set; }

        /// <summary>
        /// The recipe the feedback is about, if any.
        /// </summary>
        [JsonIgnore]
        public Recipe Recipe { get; set; }

        /// <summary>
        /// The recipe entry the feedback is about, if any.
        /// </summary>
        [JsonIgnore]
        public RecipeEntity RecipeEntry { get; set; }
    }
}
