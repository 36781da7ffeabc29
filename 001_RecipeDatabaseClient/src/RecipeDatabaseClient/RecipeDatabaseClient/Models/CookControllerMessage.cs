/*
 * Common shape of messages for a cook controller: an id, main and help text, and which instruction
 * image to show, each read from its JSON key.
 */
using Newtonsoft.Json;


namespace RecipeDatabaseClient.Models
{
    public abstract class CookControllerMessage : BaseUrlModel
    {
        /// <summary>
        /// The "image" value is matched against these members, so reordering or renaming them can
        /// change which image a stored message selects.
        /// </summary>
        public enum InstructionImage
        {
            NoImage,
            ExclamationMark,
            StoveLevels,
            BluetoothOnButton
        }

        private int _messageId;
        private string _text;
        private string _help;
        private InstructionImage _image;


        #region Serialization
        [JsonProperty("message_id")]
        public int MessageId { get => _messageId; set => _messageId = value; }

        [JsonProperty("text")]
        public string Text { get => _text; set => _text = value; }

        [JsonProperty("help_text")]
        public string Help { get => _help; set => _help = value; }

        [JsonProperty("image")]
        public InstructionImage Image { get => _image; set => _image = value; }
        #endregion
    }
}
