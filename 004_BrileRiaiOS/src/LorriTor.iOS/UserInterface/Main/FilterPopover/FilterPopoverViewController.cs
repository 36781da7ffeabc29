/*
 * Shows the children of one filter tree node in a popover by adding a prebuilt view for each child
 * to a stack view. The caller sets ParentNode and the TreeNodeViews map before the view loads,
 * ViewDidLoad looks each child up in that map, and CleanUpStackView takes the views back out of
 * the stack's arrangement.
 */
using System.Collections.Generic;
using RecipeDatabaseClient.Filters;
using UIKit;
using BrileRia.iOS.Popup;
using BrileRia.iOS.UserInterface.Components.TreeNode;
using BrileRia.ViewModel;
using Foundation;
using Microsoft.AppCenter.Analytics;
using LorriTor.Utils;

namespace BrileRia.iOS.UserInterface.Main.FilterPopover
{
    [Register("FilterPopoverViewController")]
    public class FilterPopoverViewController : UIViewController
    {
        public Dictionary<FilterTreeNode, TreeNodeView> TreeNodeViews { get; set; }
        public FilterTreeNode ParentNode { get; set; }

        public override void ViewDidLoad()
        {
            Title = LanguageManager.Instance.GetStringForKey("info_choose_options");

            // Children are added in their listed order, so the stack shows them top to bottom in
            // that order; a child with no entry in TreeNodeViews makes the dictionary lookup throw
            // KeyNotFoundException.
            foreach (var node in ParentNode.Children)
            {
                var currentTreeNodeView = TreeNodeViews[node];

                StackView.AddArrangedSubview(currentTreeNodeView);
            }
        }

        public void CleanUpStackView()
        {
            foreach (var subview in StackView.ArrangedSubviews)
            {
                
                StackView.RemoveArrangedSubview(subview);
            }
        }

        #region Outlets

        [Outlet]
        UIStackView StackView { get; set; }

        #endregion

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (StackView != null)
            {
                StackView.Dispose();
                StackView = null;
            }
        }
    }
}
