using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RecipeDatabaseClient.Filters
{
    public partial class FilterTreeNode
    {
        /// <summary>
        /// A root node of the filter tree, with the filter it starts from.
        /// </summary>
        public FilterTreeNode(string name, FilterTreeNode parent, string title, string image, BaseFilter filter)
        {
            // Setting the parent here does not change Level; Level changes only through the
            // Children setter.
            Name = name;
            _parent = parent;
            _title = title;
            Image = image;
            CopyFilter = filter;
        }

        public string Name { get; }

        public string Image { get; }

        /// <summary>
        /// The filter the tree was applied with last.
        /// </summary>
        public BaseFilter CopyFilter { get; set; }

        /// <summary>
        /// Which lists the filter was active in when notified last.
        /// </summary>
        public FilterAllRecipesActive FilterActive { get; private set; }

        /// <summary>
        /// Whether any tag or cookware of the tree is checked.
        /// </summary>
        public bool IsFilterActive => _children != null && _children.Any(child => child.AnyDescendantChecked);

        /// <summary>
        /// Runs the action that fills the tree (its tags and cookware).
        /// </summary>
        public Task Init(Func<Task> postInitAction)
        {
            // Returns the action's own task; a null action throws.
            return postInitAction();
        }

        /// <summary>
        /// Checks the nodes of the tags and cookware the filter holds and keeps the filter.
        /// </summary>
        public void Apply(BaseFilter newFilter, object context, bool notify = true)
        {
            // Everything is unchecked first so nodes missing from the new filter end up unchecked.
            // This node's own check is kept.
            UnCheckChildren();
            var items = newFilter?.FilterParams.UserFilters.Items ?? new List<IFilterTreeItem>();
            // Nodes are matched to the filter's items by ItemId.
            foreach (var node in Nodes().Where(node => node.Item != null && items.Any(item => item.ItemId == node.Item.ItemId)))
                node.Checked = true;
            // A null filter leaves every child unchecked and stores null.
            CopyFilter = newFilter;
            if (notify)
                Notify(new FilterAllRecipesActive { RecipesActive = IsFilterActive });
        }

        public Task AsyncApply(BaseFilter newFilter, object context, bool notify = true)
        {
            Apply(newFilter, context, notify);
            // Runs synchronously, so the task is already complete when returned.
            return Task.CompletedTask;
        }

        public void Notify(FilterAllRecipesActive filterActive)
        {
            FilterActive = filterActive;
        }

        /// <summary>
        /// Puts the checked tags and cookware, the search text, difficulty and duration into the filter, with the
        /// persistent part of the tree's filter; returns the title of the checked nodes.
        /// </summary>
        public string ExtractFilterParameters(string searchText, int difficulty, int duration, BaseFilter filter)
        {
            // Every descendant, in pre-order. This node itself is excluded.
            var checkedNodes = Nodes().Where(node => node.Checked && node.Item != null).ToList();
            // Empty text is stored as null, so Pairs sends no search pair.
            filter.FilterParams.SearchString = string.IsNullOrEmpty(searchText) ? null : searchText;
            filter.FilterParams.UserFilters = new UserFilters
            {
                Items = checkedNodes.Select(node => node.Item).ToList(),
                Difficulty = difficulty,
                Duration = duration,
            };
            // The persistent part comes from the last applied filter. Without one, a new
            // FilterParams is used, which makes Pairs send the kind All.
            filter.FilterParams.PersistentFilter = CopyFilter?.FilterParams.PersistentFilter ?? new FilterParams();
            // E.g. "Soup, Pot"; an empty string when nothing is checked.
            return string.Join(", ", checkedNodes.Select(node => node.Title));
        }

        private IEnumerable<FilterTreeNode> Nodes()
        {
            // Pre-order: each child is followed by all of its descendants.
            return (_children ?? new List<FilterTreeNode>()).SelectMany(child => new[] { child }.Concat(child.Nodes()));
        }
    }
}
