/*
 * Builds a tree of filter choices from IFilterTreeItem sequences. Each node shows either its
 * item's title or its own title and keeps checked and collapsed flags. Nodes link both ways: child
 * nodes made from items get their Parent set, and the queries walk up through parents or
 * recursively down through children. UpdateItems swaps in new item objects, matched by ID or, for
 * children, by type name and title, so the tree keeps its flags while its data is replaced. Level
 * is recomputed only when Children is assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace RecipeDatabaseClient.Filters
{
    public partial class FilterTreeNode
    {
        private string _title;
        private FilterTreeNode _parent;
        private IFilterTreeItem _item;
        private List<FilterTreeNode> _children;
        private bool _checked;
        private bool _collapsed;
        private int _level;
        /// <summary>
        /// Null when the node has no item or its item has no ID.
        /// </summary>
        private Guid? _itemId => Item?.ItemId;

        public FilterTreeNode Parent
        {
            get => _parent;
            set => _parent = value;
        }

        public IFilterTreeItem Item
        {
            get => _item;
            protected set => _item = value;
        }

        public List<FilterTreeNode> Children
        {
            get => _children;
            set
            {
                _children = value;
                if (_children == null)
                    return;
                // Each child's Level comes from its own Parent, which this setter does not assign;
                // nodes added later through AddChildNode or AddChildItems keep Level 0 until
                // Children is set again.
                UpdateLevels(_children);
            }
        }

        public bool Checked
        {
            get => _checked;
            set => _checked = value;
        }

        public bool Collapsed
        {
            get => _collapsed;
            set => _collapsed = value;
        }
        public bool Enabled { get; }

        public string Title
        {
            get
            {
                // When an item is present, its title takes precedence over the title given to the
                // constructor.
                return Item != null ? Item.Title : _title;
            }
        }

        public int Level
        {
            get => _level;
            private set => _level = value;
        }

        public bool AnyAncestorCollapsed
        {
            get
            {
                // Starts at the parent, so the node's own Collapsed flag does not count.
                for (FilterTreeNode filterTreeNode = _parent;
                    filterTreeNode != null;
                    filterTreeNode = filterTreeNode._parent)
                {
                    if (filterTreeNode._collapsed)
                        return true;
                }

                return false;
            }
        }

        public bool AnyDescendantChecked
        {
            get
            {
                // Counts the node itself and then searches descendants depth first, stopping at
                // the first checked one.
                if (_checked)
                    return true;
                if (_children != null)
                {
                    foreach (FilterTreeNode child in _children)
                    {
                        if (child.AnyDescendantChecked)
                            return true;
                    }
                }

                return false;
            }
        }

        public bool AnySiblingChecked
        {
            get
            {
                // A root has no siblings, and the node itself is skipped, so only other checked
                // children of the same parent count.
                if (_parent == null)
                    return false;
                if (_parent._children != null)
                {
                    foreach (FilterTreeNode filterTreeNode in _parent._children)
                    {
                        if (filterTreeNode._checked && filterTreeNode != this)
                            return true;
                    }
                }

                return false;
            }
        }

        public FilterTreeNode()
        {
        }

        public FilterTreeNode(string title)
        {
            _title = title;
        }

        public FilterTreeNode(IEnumerable<IFilterTreeItem> itemList)
        {
            // The first item supplies the title and also becomes the first child along with the
            // rest; an empty sequence makes First throw.
            _title = itemList.First().Title;
            _children = new List<FilterTreeNode>();
            AddAllChildrenToParent(this, itemList);
        }

        public void AddChildItems(IEnumerable<IFilterTreeItem> items)
        {
            if (_children == null)
                _children = new List<FilterTreeNode>();
            AddAllChildrenToParent(this, items);
        }

        public void AddChildNode(FilterTreeNode child)
        {
            // Debug.Assert checks only in debug builds; in other builds a null child fails at the
            // Parent assignment below.
            Debug.Assert(child != null);
            if (_children == null)
                _children = new List<FilterTreeNode>();
            // Sets Parent but not Level, which stays as it was until Children is assigned.
            child._parent = this;
            _children.Add(child);
        }

        public void UpdateItems(IEnumerable<IFilterTreeItem> items)
        {
            // A null sequence leaves the whole tree unchanged.
            if (items == null)
                return;
            if (Item != null)
            {
                // The first item whose ItemId equals this node's ID replaces the node's item,
                // written to the field directly.
                foreach (IFilterTreeItem filterTreeItem in items)
                {
                    if (filterTreeItem.ItemId == _itemId)
                    {
                        _item = filterTreeItem;
                        break;
                    }
                }
            }

            if (_children == null)
                return;
            UpdateChildItems(items, _children);
        }

        /// <summary>
        /// Walks the subtree depth first, giving each node the first item that matches it, and
        /// recurses into every node whether or not it matched.
        /// </summary>
        private void UpdateChildItems(IEnumerable<IFilterTreeItem> items, List<FilterTreeNode> children)
        {
            foreach (var filterTreeNode in children)
            {
                var guid = filterTreeNode._itemId;
                foreach (IFilterTreeItem filterTreeItem in items)
                {
                    Guid? itemId = filterTreeItem.ItemId;
                    // When both IDs are present, they alone decide. Otherwise a node that has an
                    // item matches one with the same runtime type name and an equal title; a node
                    // without an item never matches here. Example: a node without an ID, holding
                    // an item of class X titled Vegan, takes a new class X item titled Vegan.
                    bool matches = itemId.HasValue && guid.HasValue
                        ? itemId.Value == guid.Value
                        : filterTreeNode._item != null
                          && filterTreeNode._item.GetType().Name == filterTreeItem.GetType().Name
                          && filterTreeNode._item.Title == filterTreeItem.Title;
                    if (matches)
                    {
                        filterTreeNode._item = filterTreeItem;
                        break;
                    }
                }

                if (filterTreeNode._children != null)
                    UpdateChildItems(items, filterTreeNode._children);
            }
        }

        /// <summary>
        /// Unchecks every descendant but leaves this node's own flag as it is.
        /// </summary>
        public void UnCheckChildren()
        {
            if (_children == null)
                return;
            foreach (FilterTreeNode child in _children)
            {
                DoCheckChildren(child, false);
            }
        }

        /// <summary>
        /// Sets the given state on the node and then on all its descendants, recursively.
        /// </summary>
        private void DoCheckChildren(FilterTreeNode node, bool check)
        {
            node._checked = check;
            if (node._children == null)
                return;
            foreach (FilterTreeNode filterTreeNode in node._children)
            {
                DoCheckChildren(filterTreeNode, check);
            }
        }

        /// <summary>
        /// Collapses every descendant but not this node, so AnyAncestorCollapsed turns true for
        /// grandchildren and every level below them.
        /// </summary>
        public void CollapseChildren()
        {
            if (_children == null)
                return;
            foreach (FilterTreeNode child in _children)
            {
                DoCollapseChildren(child, true);
            }
        }

        private void DoCollapseChildren(FilterTreeNode node, bool collapse)
        {
            node._collapsed = collapse;
            if (node._children == null)
                return;
            foreach (FilterTreeNode filterTreeNode in node._children)
            {
                DoCollapseChildren(filterTreeNode, collapse);
            }
        }

        /// <summary>
        /// Only appends the child; the caller sets the child's Parent.
        /// </summary>
        private void DoAddChildNode(FilterTreeNode parent, FilterTreeNode child)
        {
            if (parent._children == null)
                parent._children = new List<FilterTreeNode>();
            parent._children.Add(child);
        }

        private void AddAllChildrenToParent(FilterTreeNode parent, IEnumerable<IFilterTreeItem> items)
        {
            foreach (IFilterTreeItem filterTreeItem in items)
            {
                // Parent is set in the initializer because DoAddChildNode does not set it.
                DoAddChildNode(parent, new FilterTreeNode { Item = filterTreeItem, Parent = parent });
            }
        }

        private void UpdateLevels(List<FilterTreeNode> children)
        {
            foreach (FilterTreeNode child in children)
            {
                // A child with no Parent gets 0; any other child gets one more than its parent's
                // Level. Parents are visited before their children, so levels build downward:
                // under a node at Level 1, children get 2 and grandchildren 3.
                child.Level = child._parent != null ? child._parent.Level + 1 : 0;
                if (child._children != null)
                    UpdateLevels(child._children);
            }
        }

        /// <summary>
        /// Collects checked nodes depth first. Each checked child is added, and with takeParents
        /// its ancestors are added too, stopping before the ancestor whose Level is 0. Example:
        /// root at Level 0, A at 1 and checked B at 2 under A gives the list B, A. This depends on
        /// Level being current.
        /// </summary>
        private void AddChecked(FilterTreeNode node, List<FilterTreeNode> checkedNodes, bool takeParents)
        {
            if (node._children != null)
            {
                foreach (FilterTreeNode child in node._children)
                {
                    if (child._checked)
                    {
                        checkedNodes.Add(child);
                        if (takeParents)
                        {
                            for (FilterTreeNode parent = child;
                                parent._parent != null && parent._parent.Level != 0;
                                parent = parent._parent)
                                checkedNodes.Add(parent._parent);
                        }
                    }

                    AddChecked(child, checkedNodes, takeParents);
                }
            }

            // Contains guards only the node itself; an ancestor shared by several checked
            // descendants is added once for each of them.
            if (!node._checked || checkedNodes.Contains(node))
                return;
            checkedNodes.Add(node);
            if (!takeParents)
                return;
            for (FilterTreeNode parent = node;
                parent._parent != null && parent._parent.Level != 0;
                parent = parent._parent)
                checkedNodes.Add(parent._parent);
        }

        /// <summary>
        /// Adds every child that is neither collapsed nor checked, and recurses into every child
        /// anyway, so descendants of a collapsed node can still be added.
        /// </summary>
        private void AddVisible(FilterTreeNode node, List<FilterTreeNode> visibleNodes)
        {
            if (node._children != null)
            {
                foreach (FilterTreeNode child in node._children)
                {
                    if (!child._collapsed && !child._checked)
                        visibleNodes.Add(child);
                    AddVisible(child, visibleNodes);
                }
            }

            // A checked child skipped above is added here, at the end of its own call and after
            // its descendants, unless it is collapsed.
            if (node._collapsed || visibleNodes.Contains(node))
                return;
            visibleNodes.Add(node);
        }
    }
}
