using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using RecipeDatabaseClient.Filters;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Can be used to filter recipes according to various data points.
    /// </summary>
    public class Tag : BaseUrlModel, IFilterTreeItem
    {
        #region Properties

        #region Serialized Properties

        [JsonProperty("identification")]
        public string Identification
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// URL of the <see cref="Tag"/> instance being the parent of the current one.
        /// </summary>
        [JsonProperty("parent_url")]
        public Uri ParentUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("parent")]
        public Guid? Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("level")]
        public int Level
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("total_recipes")]
        public int TotalRecipes
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        [JsonProperty("order")]
        public int Order
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        /// <summary>
        /// ID of the <see cref="Tag"/> instance being the parent of the current one.
        /// </summary>
        public Guid? ParentId { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        [JsonProperty("tree_id")]
        public int TreeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set => _ = value;
        }

        #endregion

        #endregion
    }
}
