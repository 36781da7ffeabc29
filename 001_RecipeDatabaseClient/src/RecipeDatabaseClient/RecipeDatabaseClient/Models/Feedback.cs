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
        public string Name { set => _name = value; }
        [JsonProperty("email")]
        public string Email { set => _email = value; }
        [JsonProperty("message")]
        public string message { set => _message = value; }
        [JsonProperty("app_version_info")]
        public string AppVersionInfo { set => _appVersionInfo = value; }
        [JsonProperty("recipient_key")]
        public string RecipientKey { set => _recipientKey = value; }
        #endregion Serialization
    }
}
