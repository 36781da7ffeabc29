/*
 * Maps a server JSON object holding a text, an identification and two images onto a BaseUrlModel;
 * Newtonsoft.Json binds each snake_case key to its property through JsonProperty.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// A message shown.
    /// </summary>
    public class ViewElement : BaseUrlModel
    {
        #region Properties

        #region Serialized Properties

        [JsonProperty("text")]
        public string Text
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("identification")]
        public string Identification
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// The big and small images come from separate keys, and either stays null when its key is
        /// missing from the JSON.
        /// </summary>
        [JsonProperty("image_big")]
        public Image ImageBig
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("image_small")]
        public Image ImageSmall
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        #endregion

        #endregion
    }
}
