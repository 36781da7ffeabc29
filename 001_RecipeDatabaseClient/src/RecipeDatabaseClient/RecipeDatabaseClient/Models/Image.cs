using Newtonsoft.Json;
using System;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Model to fetch images manually.
    /// </summary>
    public class Image : JsonModel
    {
        /// <summary>
        /// Url that can be used to fetch image in its actual size.
        /// </summary>
        [JsonProperty("url")]
        public Uri Url { get; set; }

        /// <summary>
        /// Not nullable: a record without "created" keeps DateTime.MinValue, and an explicit JSON
        /// null fails deserialization.
        /// </summary>
        [JsonProperty("created")]
        public DateTime Created { get; set; }

        /// <summary>
        /// Same rule as Created. Nothing here checks that Modified is not earlier than Created.
        /// </summary>
        [JsonProperty("modified")]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Database internal unique path string.
        /// </summary>
        [JsonProperty("location")]
        public string Location { get; set; }

        /// <summary>
        /// Image byte size. 
        /// </summary>
        [JsonProperty("size")]
        public int Size { get; set; }

        /// <summary>
        /// Image height in pixels.
        /// </summary>
        [JsonProperty("height")]
        public int Height { get; set; }

        /// <summary>
        /// Image width in pixels.
        /// </summary>
        [JsonProperty("width")]
        public int Width { get; set; }

        /// <summary>
        /// The text that stands for the image where it is not shown: its link.
        /// </summary>
        public string Replacement => Url?.ToString();
    }
}
