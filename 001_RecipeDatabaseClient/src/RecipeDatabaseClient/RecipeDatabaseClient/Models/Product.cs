using Newtonsoft.Json;
using System;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Model holds a product a user can buy in the social shopping backing app.
    /// </summary>
    public class Product : BaseUrlModel
    {
        /// <summary>
        /// Each image is optional. A missing JSON key leaves it null, so callers must check before
        /// use.
        /// </summary>
        [JsonProperty("image_big")]
        public Image ImageBig { get; set; }

        [JsonProperty("image_small")]
        public Image ImageSmall { get; set; }

        [JsonProperty("image_pictogram")]
        public Image ImagePictogram { get; set; }

        [JsonProperty("identification")]
        public string Identification { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("web_shop_url")]
        public Uri WebShopUrl { get; set; }
   
    }
}
