using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// A contianer to support paging of results to 
    /// </summary>
    /// <typeparam name="T">The type of the result items.</typeparam>
    public class PagedResult<T> : JsonModel where T : JsonModel
    {
        /// <summary>
        /// The total number of items in the bare list.<br/>
        /// (Meaning : without paging applied.)
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; }

        /// <summary>
        /// An Url in the same form as the client uses it that represents the
        /// next page in this list in the result.
        /// </summary>
        [JsonProperty("next")]
        public Uri Next { get; set;  }

        /// <summary>
        /// An Url in the same form as the client uses it that represents the
        /// previous page in this list in the result.
        /// </summary>
        [JsonProperty("previous")]
        public Uri Previous { get; set; }

        /// <summary>
        /// The actual result items
        /// </summary>
        [JsonProperty("results")]
        public List<T> Results { get; set; }

        /// <summary>
        /// The result items of this page.
        /// </summary>
        public List<T> Items => Results;

        /// <summary>
        /// True when the server answered with a page of results.
        /// </summary>
        public bool IsValid => Results != null;
    }
}
