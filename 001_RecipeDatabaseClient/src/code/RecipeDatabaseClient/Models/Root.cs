using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Contains all the APIs available from this REST API.
    /// </summary>
    public class Root : JsonModel
    {
        #region Properties

        #region Serialized Properties

        /// <summary>
        /// URL of the REST API to retrieve all tags.
        /// </summary>
        [JsonProperty("tag")]
        public Uri Tag
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve all recipes.
        /// </summary>
        [JsonProperty("recipe")]
        public Uri Recipe
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve all accessories related to recipes.
        /// </summary>
        [JsonProperty("accessory")]
        public Uri Accessory
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve all types of cookware related to recipes.
        /// </summary>
        [JsonProperty("cookware")]
        public Uri Cookware
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("view_element")]
        public Uri ViewElement
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve key -> value pairs from server storage.
        /// </summary>
        [JsonProperty("key_value_setting")]
        public Uri KeyValueSetting
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve all videos.
        /// </summary>
        [JsonProperty("video")]
        public Uri Video
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve all documents.
        /// </summary>
        [JsonProperty("document")]
        public Uri Document
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve the ordinary messages of cook controllers.
        /// </summary>
        [JsonProperty("cc_ordinary_message")]
        public Uri CookControllerOrdinaryMessage
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve the error messages of cook controllers.
        /// </summary>
        [JsonProperty("cc_error_message")]
        public Uri CookControllerErrorMessage
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve the ordinary messages of gc cook controllers.
        /// </summary>
        [JsonProperty("gc_cc_ordinary_message")]
        public Uri GCControllerOrdinaryMessage
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve the error messages of gc cook controllers.
        /// </summary>
        [JsonProperty("gc_cc_error_message")]
        public Uri GCControllerErrorMessage
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the REST API to retrieve the promotion message.
        /// </summary>
        [JsonProperty("promotion")]
        public Uri Promotion
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        #endregion

        #endregion
    }
}
