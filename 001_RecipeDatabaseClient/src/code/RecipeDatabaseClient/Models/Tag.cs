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
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// URL of the <see cref="Tag"/> instance being the parent of the current one.
        /// </summary>
        [JsonProperty("parent_url")]
        public Uri ParentUrl
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("parent")]
        public Guid? Parent
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("level")]
        public int Level
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("total_recipes")]
        public int TotalRecipes
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [JsonProperty("order")]
        public int Order
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// ID of the <see cref="Tag"/> instance being the parent of the current one.
        /// </summary>
        public Guid? ParentId { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        public string Title => Label;

        /// <summary>
        /// The kind of recipes the tag selects: its language independent identification, which the tag filter sends.
        /// </summary>
        public string TagType => Identification;

        public Guid? ItemId => Id;

        [JsonProperty("tree_id")]
        public int TreeId
        {
            get; [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        #endregion

        #endregion
    }
}
