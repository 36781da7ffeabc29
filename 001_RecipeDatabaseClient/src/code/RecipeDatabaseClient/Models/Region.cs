using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Contains all the information related to the supported languages
    /// and a locale code.
    /// </summary>
    public class Region : JsonModel
    {
        #region Properties

        #region Serialized Properties

        /// <summary>
        /// Generic Italian.
        /// </summary>
        [JsonProperty("label_it")]
        public string LabelIt
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// Generic German.
        /// </summary>
        [JsonProperty("label_de")]
        public string LabelDe
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// German in Germany.
        /// </summary>
        [JsonProperty("label_de_de")]
        public string LabelDeDe
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// German in Switzerland
        /// </summary>
        [JsonProperty("label_de_ch")]
        public string LabelDeCh
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// Generic English
        /// </summary>
        [JsonProperty("label_en")]
        public string LabelEn
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// English in UK
        /// </summary>
        [JsonProperty("label_en_uk")]
        public string LabelEnUk
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// English in US
        /// </summary>
        [JsonProperty("label_en_us")]
        public string LabelEnUs
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("label_es")]
        public string LabelEs
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }
        
        [JsonProperty("label_fr")]
        public string LabelFr
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("label_zh_hans")]
        public string LabelZhHans
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// Locale code of the region.
        /// </summary>
        [JsonProperty("code")]
        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("order")]
        public int Order
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("url")]
        public Uri Url
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// Boolean field specifying whether culture has language as fallback or not.
        /// </summary>
        [JsonProperty("language_fallback")]
        public bool LanguageFallback
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// Boolean field specifying whether culture has mainCountryCode as fallback or not.
        /// </summary>
        [JsonProperty("main_fallback")]
        public bool MainFallback
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// Boolean field specifying whether culture can show up in application or not.
        /// </summary>
        [JsonProperty("active_in_app")]
        public bool ActiveInApp
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        #endregion

        #endregion
    }
}
