using System;

namespace RecipeDatabaseClient.Filters
{
    /// <summary>
    /// An item (tag or cookware) shown as a node of the filter tree.
    /// </summary>
    public interface IFilterTreeItem
    {
        string Title { get; }

        /// <summary>
        /// Null when the item has no id; tree nodes then match it by type and title.
        /// </summary>
        Guid? ItemId { get; }

        Guid? ParentId { get; }

        int TreeId { get; }
    }
}
