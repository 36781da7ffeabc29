using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// A video
    /// </summary>
    public class Video : JsonModel
    {
        #region Properties

        #region Serialized Properties

        /// <summary>
        /// An identification.
        /// </summary>
        [JsonProperty("identification")]
        public string Identification
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the video.
        /// </summary>
        [JsonProperty("url")]
        public Uri Url
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Version of the video; a newer video of the same identification has a higher one.
        /// </summary>
        [JsonProperty("version")]
        public int Version
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        #endregion

        #endregion
    }
}
