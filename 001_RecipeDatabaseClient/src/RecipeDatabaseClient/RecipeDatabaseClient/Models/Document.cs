using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    public class Document : BaseUrlModel
    {
        private string _identification;
        private string _text;
        private string _description;

        #region Serialization  
        [JsonProperty("identification")]
        public string Identification { set => _identification = value; }
        [JsonProperty("label")]
        public string Text { set => _text = value; }
        [JsonProperty("description")]
        public string Description { set => _description = value; }
        #endregion Serialization
    }
}
