/*
 * Compact-width filter header cell for the recipe collection: it draws the filter bar from the
 * shared header view model and hosts the filter tree. A toggle button broadcasts an
 * ExpandFilterTreeMessage. Tree node callbacks (this cell is every node view's delegate) first
 * update the view model and then call UpdateFilterHeader to rebuild the bar. UpdateFilterHeader
 * empties BarRightView and re-anchors it depending on whether the tree is visible. It then fills
 * the bar with tag views, either directly or inside a scroll view when they do not fit.
 * BuildTreeOnAddNode turns a node's flattened subtree into a new stack of TreeNodeViews appended
 * to TreeStackView.
 */
using System;
using System.Linq;
using CoreGraphics;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using BrileRia.iOS.UserInterface.Components.Base;
using BrileRia.iOS.UserInterface.Components.TreeNode;
using BrileRia.Messages;
using RecipeDatabaseClient.Filters;
using UIKit;
using AppCenterHelper;
using BrileRia.iOS.UserInterface.Components.UIHelperClasses;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    [Register("RecipeCollectionFilterCompactViewCell")]
    public partial class RecipeCollectionFilterCompactViewCell : RecipeCollectionFilterViewCell
    {
        static RecipeCollectionFilterCompactViewCell()
        {
        }

        /// <summary>
        /// Runs after the nib outlets are connected. Each tap on the toggle button sends IsActive
        /// as the negation of the current ShouldShowTree, which is a request to flip the tree's
        /// visibility, and then notifies the base class through RecipeHeaderWasOpenedOrClosed.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Setup the filter tree toggle button
            FilterToggleButton.TouchUpInside += (sender, args) =>
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new BrileRia.Client.Messages.UserInterfaceMessage.ExpandFilterTreeMessage() { IsActive = !HeaderViewModel.ShouldShowTree });
                RecipeHeaderWasOpenedOrClosed();
            };
        }

        /// <summary>
        /// Rebuilds the bar from scratch on every call, so it can follow any view-model change; old
        /// tag views are discarded rather than updated.
        /// </summary>
        protected override void UpdateFilterHeader()
        {
            // Each container is shown only when the view model reports tags of its kind; the null
            // checks skip a container whose outlet is not connected.
            if (this.DurationContainerView != null)
            {
                this.DurationContainerView.Hidden = !HeaderViewModel.ContainsDurationTags;
            }
            if (this.DifficultyContainerView != null)
            {
                this.DifficultyContainerView.Hidden = !HeaderViewModel.ContainsDifficultyTags;
            }

            // UpdateFilterBar
            if (this.DurationContainerView != null && this.DifficultyContainerView != null)
            {
                if ((!HeaderViewModel.ContainsDurationTags || !this.DrinksAndFoodSelected) && HeaderViewModel.ContainsDifficultyTags && this.DrinksAndFoodSelected)
                {
                    this.DifficultyContainerView.Hidden = false;
                }
                else if (HeaderViewModel.ContainsDurationTags && (!HeaderViewModel.ContainsDifficultyTags || !this.DrinksAndFoodSelected))
                {
                    this.DurationContainerView.Hidden = false;
                }
                else if (HeaderViewModel.ContainsDurationTags && HeaderViewModel.ContainsDifficultyTags && this.DrinksAndFoodSelected)
                {
                    this.DifficultyContainerView.Hidden = false;
                    this.DurationContainerView.Hidden = false;
                }
            }

            // BarRightView is hidden while its subviews are removed and shown again before new
            // content is added. This drops every earlier tag view and any scroll view left by a
            // previous call.
            this.BarRightView.Hidden = true;
            foreach (var subview in this.BarRightView.Subviews)
            {
                subview.RemoveFromSuperview();
            }
            this.BarRightView.Hidden = false;

            SetHeaderFavoriteButton();
            SetInfoImageAndHeight();

            // The width comes from the view model and decides below whether tags go straight into
            // the stack or into a scroll view.
            nfloat width = HeaderViewModel.GetWidthOfTabs();
            // The tree is hidden both when it is toggled off and when it has no nodes; this flag
            // picks the anchoring branch that follows.
            TreeStackView.Hidden = !HeaderViewModel.ShouldShowTree || HeaderViewModel.TreeNodeItems.Count == 0;

            // align barright to the size of the tags
            TopTreeNodeBar.RemoveConstraints(TopTreeNodeBar.Constraints.Where(x => (x.FirstItem == TopTreeNodeBar && x.FirstAttribute == NSLayoutAttribute.Width) || (x.SecondItem == TopTreeNodeBar && x.SecondAttribute == NSLayoutAttribute.Width)).ToArray());

            // The two outlet constraints are switched as a pair, with one active and the other
            // inactive in each branch.
            if (TreeStackView.Hidden)
            {
                // consume all the space
                BarRightFullConstraint.Active = true;
                BarRightInfoConstraint.Active = false;

                // remove the old constraint and add a new one aligning to the container
                var oldConstraints = this.BarRightOuterView.Constraints.Where(x => (x.FirstItem == this.BarRightOuterView && x.FirstAttribute == NSLayoutAttribute.Trailing) || (x.SecondItem == this.BarRightOuterView && x.SecondAttribute == NSLayoutAttribute.Trailing)).ToArray();
                // Every trailing constraint touching BarRightOuterView is removed before a new one
                // is added, so repeated calls do not pile up trailing constraints on the same
                // edge.
                this.BarRightOuterView.RemoveConstraints(oldConstraints);
                this.BarRightView.TrailingAnchor.ConstraintEqualTo(this.BarRightOuterView.TrailingAnchor).Active = true;
            }
            else
            {
                //only consume the space about the tags
                BarRightFullConstraint.Active = false;
                BarRightInfoConstraint.Active = true;

                // remove the old constraint and add a new one aligning properly
                var oldConstraints = this.BarRightOuterView.Constraints.Where(x => (x.FirstItem == this.BarRightOuterView && x.FirstAttribute == NSLayoutAttribute.Trailing) || (x.SecondItem == this.BarRightOuterView && x.SecondAttribute == NSLayoutAttribute.Trailing)).ToArray();
                this.BarRightOuterView.RemoveConstraints(oldConstraints);
                // With the tree visible, the bar is anchored to TopTreeNodeBar's trailing edge
                // with a constant of 5 instead of to the outer container.
                this.BarRightView.TrailingAnchor.ConstraintEqualTo(this.TopTreeNodeBar.TrailingAnchor, 5).Active = true;
            }

            // calculate the space to either show all the tags or scroll
            if (width + 35 <= Frame.Width)
            {
                // tags fit, so just add them
                foreach (var tag in HeaderViewModel.TagHeaderItems)
                {
                    // Fit case, e.g. Frame.Width 375 and width 300: 300 + 35 = 335 <= 375, so each
                    // tag goes straight into the stack view. With width 350, 385 > 375 and the
                    // scroll branch runs instead. Each tag view here gets the width from
                    // GetWidthOfTabs and a height of 25.
                    var tagView = this.CreateAddHeaderTagView(tag);
                    tagView.Frame = new CGRect(new CGPoint(0, 0), new CGSize(width, 25));
                    tagView.WidthAnchor.ConstraintEqualTo(width).Active = true;
                    ((UIStackView)this.BarRightView).AddArrangedSubview(tagView);
                    // DurationContainerView must be connected at this point, unlike in the
                    // null-checked steps above.
                    tagView.TintColor = DurationContainerView.TintColor;
                    tagView.BackgroundColor = UIColor.White;
                    tagView.UpdateCornerRadius();
                }
            }
            else
            {
                //tags don´t fit, add a scroll view
                var width_left = Frame.Width - 35;

                // The tag scroller sits inside a UIScrollView that is pinned to BarRightView's
                // leading, top and bottom edges. The scroller itself is pinned only to the scroll
                // view's top and bottom.
                var scroll = new NSTags.NSTagScrollView();
                scroll.TranslatesAutoresizingMaskIntoConstraints = false;


                var scrollView = new UIScrollView();
                scrollView.TranslatesAutoresizingMaskIntoConstraints = false;
                scrollView.ShowsVerticalScrollIndicator = false;
                scrollView.AddSubview(scroll);

                ((UIStackView)this.BarRightView).AddArrangedSubview(scrollView);

                // Leading anchor is not enough. The inner views are bigger then the container and when clicking they has a shadow.
                scrollView.LeadingAnchor.ConstraintEqualTo(this.BarRightView.LeadingAnchor, 0).Active = true;
                scrollView.WidthAnchor.ConstraintEqualTo(this.BarRightView.WidthAnchor, -35, 1).Active = true;
                scrollView.TopAnchor.ConstraintEqualTo(this.BarRightView.TopAnchor, 0).Active = true;
                scrollView.BottomAnchor.ConstraintEqualTo(this.BarRightView.BottomAnchor, 0).Active = true;
                scroll.TopAnchor.ConstraintEqualTo(scrollView.TopAnchor, 0).Active = true;
                scroll.BottomAnchor.ConstraintEqualTo(scrollView.BottomAnchor, 0).Active = true;

                // Two 40-point views, created hidden, are pinned to the scroller's leading and
                // trailing edges and each gets a gradient manager; the right one is reversed.
                var leftView = new UIView();
                leftView.TranslatesAutoresizingMaskIntoConstraints = false;
                leftView.Hidden = true;
                var rightView = new UIView();
                rightView.TranslatesAutoresizingMaskIntoConstraints = false;
                rightView.Hidden = true;

                scrollView.AddSubview(leftView);
                scrollView.AddSubview(rightView);

                leftView.LeadingAnchor.ConstraintEqualTo(scroll.LeadingAnchor).Active = true;
                leftView.TopAnchor.ConstraintEqualTo(scroll.TopAnchor).Active = true;
                leftView.BottomAnchor.ConstraintEqualTo(scroll.BottomAnchor).Active = true;
                leftView.WidthAnchor.ConstraintEqualTo(40).Active = true;

                rightView.TrailingAnchor.ConstraintEqualTo(scroll.TrailingAnchor).Active = true;
                rightView.TopAnchor.ConstraintEqualTo(scroll.TopAnchor).Active = true;
                rightView.BottomAnchor.ConstraintEqualTo(scroll.BottomAnchor).Active = true;
                rightView.WidthAnchor.ConstraintEqualTo(40).Active = true;

                var gradient = new VerticalGradientManager(leftView, false);
                var gradientRight = new VerticalGradientManager(rightView, false);
                gradientRight.IsReversed = true;

                // iterate over each tag
                foreach (var tag in HeaderViewModel.TagHeaderItems)
                {
                    // Unlike the fit case, these tag views get no explicit width. Each one is
                    // followed by a 5-point gap.
                    var tagView = this.CreateAddHeaderTagView(tag);

                    tagView.TintColor = DurationContainerView.TintColor;
                    tagView.BackgroundColor = UIColor.White;
                    tagView.UpdateCornerRadius();

                    scroll.AddView(tagView);
                    // space between tags
                    scroll.AddSpace(5);
                }

                // The edit tag view is appended the same way, but only when CreateAddEditTagView
                // returns one.
                var editTagView = this.CreateAddEditTagView();

                if (editTagView != null)
                {
                    scroll.AddView(editTagView);
                    scroll.AddSpace(5);
                }

                // Called once, after the last tag and the optional edit view have been added.
                scroll.AddLastConstraints();
            }
        }

        /// <summary>
        /// Builds a new stack view with one fresh TreeNodeView for each entry of node.FlatList()
        /// and appends it to TreeStackView. Earlier stacks are not removed, so each call adds one
        /// more.
        /// </summary>
        protected override void BuildTreeOnAddNode(FilterTreeNode node, TreeNodeView view)
        {

            UIStackView stackTetrarchie = new UIStackView();

            foreach (var item in node.FlatList())
            {
                TreeNodeView nodeView = new TreeNodeView();

                nodeView.Node = item;

                // insert after the previous tetrarchie item
                if (item.PreviousSibling != null)
                {
                    // An item is placed right after its previous sibling's view. If that view is
                    // not in this stack, IndexOf gives -1 and the item lands at index 0.
                    stackTetrarchie.InsertArrangedSubview(nodeView, stackTetrarchie.ArrangedSubviews.ToList().IndexOf(item.PreviousSibling.TreeNodeView) + 1);
                }
                else
                {
                    stackTetrarchie.AddArrangedSubview(nodeView);
                }

                nodeView.NodeDelegate = this;
                // Storing the view on the node lets later siblings find their insert position and
                // lets the hide step below reach it.
                item.TreeNodeView = nodeView;

                if (view == null)
                {
                    continue;    // in case of root tetrarchie item
                }

                // The hidden state of each child of view's node is overwritten on every pass of
                // the outer loop, so the last flat-list item decides it: a child is hidden when
                // that item is hidden or collapsed. Every child must already have a TreeNodeView.
                foreach (var nodeContains in view.Node.ChildNodes.Values)
                {
                    nodeContains.TreeNodeView.IsHidden = item.IsHidden || item.IsCollapsed;
                }
            }

            // LayoutIfNeeded lays out the new nodes immediately instead of on the next layout
            // pass.
            this.TreeStackView.AddArrangedSubview(stackTetrarchie);
            this.TreeStackView.LayoutIfNeeded();
        }

        #region ITreeNodeViewDelegate

        /// <summary>
        /// The view model is toggled before UpdateFilterHeader so that the bar shows the new
        /// selection. A language node then broadcasts a Language message instead of sending the
        /// tags. The cast requires HeaderViewModel to be a RecipeCollectionHeaderViewModel, and
        /// nothing happens when no view model is set.
        /// </summary>
        public override void NodeCheckedChanged(FilterTreeNode node)
        {
            if (this.HeaderViewModel != null)
            {
                this.HeaderViewModel.ToggleTreeNode(node);
                UpdateFilterHeader();

                // Handle language change
                if (node.TagName == RestClientMessage.Language.Key)
                {
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new RestClientMessage.Language());
                }
                else
                {
                    // Send updated filter tags to view controller
                    ((RecipeCollectionHeaderViewModel)HeaderViewModel).SendSelectedTagsToViewController();
                }
            }
        }

        public override void NodeCollapsedChanged(FilterTreeNode node)
        {
            if (this.HeaderViewModel != null)
            {
                // Requires TreeStackView to have at least two arranged subviews, with the second
                // one a UIStackView; otherwise the index or the cast throws.
                var view = (UIStackView)TreeStackView.ArrangedSubviews[1];

                if (view != null && view.Subviews.Count() > 0)
                {
                    foreach (var item in view.Subviews)
                    {
                        // Every TreeNodeView found directly in that stack triggers a full rebuild
                        // for the changed node, and each rebuild appends another stack to
                        // TreeStackView.
                        if (item is TreeNodeView)
                        {
                            BuildTreeOnAddNode(node, (TreeNodeView)item);
                        }
                    }
                }

                UpdateFilterHeader();
            }
        }
        #endregion

        #region Interface Builder
        /// <summary>
        /// The outlets below are connected by name from the cell's Interface Builder layout.
        /// </summary>
        [Outlet]
        private UIKit.UIView BarLeftView { get; set; }


        /// <summary>
        /// BarRightFullConstraint and BarRightInfoConstraint are toggled as a pair in
        /// UpdateFilterHeader.
        /// </summary>
        [Outlet]
        private UIKit.NSLayoutConstraint BarRightFullConstraint { get; set; }


        [Outlet]
        private UIKit.NSLayoutConstraint BarRightInfoConstraint { get; set; }


        [Outlet]
        private UIKit.UIView BarRightOuterView { get; set; }


        [Outlet]
        private UIKit.UIView BarRightView { get; set; }


        [Outlet]
        private UIKit.UIView DifficultyContainerView { get; set; }


        [Outlet]
        private UIKit.UIStackView DifficultyDurationContainer { get; set; }


        [Outlet]
        private UIKit.UIView DurationContainerView { get; set; }


        [Outlet]
        private UIKit.UIView FilterContainer { get; set; }


        [Outlet]
        private UIKit.UIButton FilterFavoriteButton { get; set; }


        [Outlet]
        private UIKit.UIImageView FilterFavoriteImageView { get; set; }


        [Outlet]
        private UIKit.UIImageView FilterIconImageView { get; set; }


        [Outlet]
        private UIKit.UIButton FilterInfoButton { get; set; }


        [Outlet]
        private UIKit.UIImageView FilterInfoImageView { get; set; }


        [Outlet]
        private UIKit.UILabel FilterLabel { get; set; }


        [Outlet]
        private UIKit.UIButton FilterToggleButton { get; set; }


        [Outlet]
        private UIKit.UIView TopTreeNodeBar { get; set; }


        /// <summary>
        /// Receives the stacks built by BuildTreeOnAddNode; NodeCollapsedChanged reads its second
        /// arranged subview.
        /// </summary>
        [Outlet]
        private UIKit.UIStackView TreeStackView { get; set; }


        #endregion
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
