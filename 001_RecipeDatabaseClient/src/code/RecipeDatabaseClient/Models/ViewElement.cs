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
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("identification")]
        public string Identification
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("image_big")]
        public Image ImageBig
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("image_small")]
        public Image ImageSmall
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        #endregion

        #endregion
    }
}
