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
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Generic German.
        /// </summary>
        [JsonProperty("label_de")]
        public string LabelDe
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// German in Germany.
        /// </summary>
        [JsonProperty("label_de_de")]
        public string LabelDeDe
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// German in Switzerland
        /// </summary>
        [JsonProperty("label_de_ch")]
        public string LabelDeCh
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Generic English
        /// </summary>
        [JsonProperty("label_en")]
        public string LabelEn
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// English in UK
        /// </summary>
        [JsonProperty("label_en_uk")]
        public string LabelEnUk
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// English in US
        /// </summary>
        [JsonProperty("label_en_us")]
        public string LabelEnUs
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("label_es")]
        public string LabelEs
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }
        
        [JsonProperty("label_fr")]
        public string LabelFr
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("label_zh_hans")]
        public string LabelZhHans
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Locale code of the region.
        /// </summary>
        [JsonProperty("code")]
        public string Code
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// The region's identifier in the feedback form's meal generator: its locale code.
        /// </summary>
        public string GeneratorId => Code;

        [JsonProperty("order")]
        public int Order
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("url")]
        public Uri Url
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Boolean field specifying whether culture has language as fallback or not.
        /// </summary>
        [JsonProperty("language_fallback")]
        public bool LanguageFallback
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Boolean field specifying whether culture has mainCountryCode as fallback or not.
        /// </summary>
        [JsonProperty("main_fallback")]
        public bool MainFallback
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Boolean field specifying whether culture can show up in application or not.
        /// </summary>
        [JsonProperty("active_in_app")]
        public bool ActiveInApp
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        #endregion

        #endregion
    }
}
