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
    }
}
