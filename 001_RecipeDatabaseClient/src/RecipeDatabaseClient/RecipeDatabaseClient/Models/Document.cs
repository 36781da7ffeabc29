/*
 * A linked document record that adds an identifier, text and description to the common fields.
 */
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
        public string Identification { get => _identification; set => _identification = value; }
        /// <summary>
        /// Text is read from the "label" key, the same key the base class maps to Label.
        /// </summary>
        [JsonProperty("label")]
        public string Text { get => _text; set => _text = value; }
        [JsonProperty("description")]
        public string Description { get => _description; set => _description = value; }
        #endregion Serialization
    }
}
