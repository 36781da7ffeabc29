/*
 * Regular-width variant of the recipe collection filter header cell, sharing the base cell's view
 * model and helpers. Setup wires a long press on the filter image to start a synchronisation, and
 * a toggle button that broadcasts an ExpandFilterTreeMessage. Tree node callbacks update the view
 * model and then call UpdateFilterHeader. That method clears image views from the
 * difficulty/duration stack, refills the right bar through base helpers and sets container
 * visibility. BuildTreeOnAddNode rebuilds the filter tree as a stack that replaces the first
 * arranged subview of TagFilterStackView.
 */
using System;
using System.Linq;
using CoreGraphics;
using Foundation;
using BrileRia.iOS.UserInterface.Components.Base;
using BrileRia.iOS.UserInterface.Components.TreeNode;
using BrileRia.iOS.UserInterface.Main.Synchronisation;
using RecipeDatabaseClient.Filters;
using UIKit;
using AppCenterHelper;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.iOS.UserInterface.Components.UIHelperClasses;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    [Register("RecipeCollectionFilterRegularViewCell")]
    public partial class RecipeCollectionFilterRegularViewCell : RecipeCollectionFilterViewCell
    {
        static RecipeCollectionFilterRegularViewCell()
        {
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Add long press on Thermomix Icon button only if Synchronization starts
            var thermomixLongPressRecognizer = new UILongPressGestureRecognizer((longGesture) =>
            {
                // Acting only in the Began state starts one synchronisation per press rather than
                // one per gesture update. The returned task is not awaited.
                if (longGesture.State == UIGestureRecognizerState.Began)
                {
                    HeaderViewModel.Synchronizer.SynchronizeThermomix().FireAndForget();
                }
            });

            FilterImageView.AddGestureRecognizer(thermomixLongPressRecognizer);

            // Setup the filter tree toggle button
            FilterToggleButton.TouchUpInside += (sender, args) =>
            {
                // Each tap sends the negation of the current ShouldShowTree and then notifies the
                // base class through RecipeHeaderWasOpenedOrClosed.
                Messenger.Default.Send(new BrileRia.Client.Messages.UserInterfaceMessage.ExpandFilterTreeMessage() { IsActive = !HeaderViewModel.ShouldShowTree });
                RecipeHeaderWasOpenedOrClosed();
            };
        }

        protected override void UpdateFilterHeader()
        {

            // Only UIImageView children are removed before SetBarRightView refills this stack, so
            // any other subviews in it survive each refresh.
            if (DifficultyDurationStackView.Subviews.Length > 0)
            {
                foreach (var item in DifficultyDurationStackView.Subviews)
                {
                    if (item is UIImageView)
                    {
                        item.RemoveFromSuperview();
                    }
                }
            }

            SetBarRightView(DifficultyDurationStackView);

            if ( (this.DurationContainerView != null) && (this.DifficultyContainerView != null) )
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

            // These assignments run after the branch above, so in the end each container is
            // visible exactly when the view model reports tags of its kind.
            if (this.DurationContainerView != null)
            {
                this.DurationContainerView.Hidden = !HeaderViewModel.ContainsDurationTags;
            }
            if (this.DifficultyContainerView != null)
            {
                this.DifficultyContainerView.Hidden = !HeaderViewModel.ContainsDifficultyTags;
            }

            // Unlike the compact cell, this refresh also ends by setting the tag header height.
            SetHeaderFavoriteButton();
            SetInfoImageAndHeight();
            SetTagHeaderHeight();
        }

        /// <summary>
        /// Uses the same flattening and sibling ordering as the compact cell. A missing
        /// previous-sibling view makes IndexOf return -1, so the item goes to index 0, and the last
        /// flat-list item decides the hidden state of view's children.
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
                    stackTetrarchie.InsertArrangedSubview(nodeView, stackTetrarchie.ArrangedSubviews.ToList().IndexOf(item.PreviousSibling.TreeNodeView) + 1);
                }
                else
                {
                    stackTetrarchie.AddArrangedSubview(nodeView);
                }

                nodeView.NodeDelegate = this;
                item.TreeNodeView = nodeView;

                if (view == null)
                {
                    continue; // in case of root tetrarchie item
                }

                foreach (var nodeContains in view.Node.ChildNodes.Values)
                {
                    nodeContains.TreeNodeView.IsHidden = item.IsHidden || item.IsCollapsed;
                }
            }

            // Only the first arranged subview is removed before the new stack is appended, so a
            // stack view holding one tree stack still holds exactly one afterwards. FirstOrDefault
            // with ?. makes the removal a no-op when the stack view is empty.
            this.TagFilterStackView.ArrangedSubviews.FirstOrDefault()?.RemoveFromSuperview();
            this.TagFilterStackView.AddArrangedSubview(stackTetrarchie);
            this.TagFilterStackView.LayoutIfNeeded();
        }

        #region ITreeNodeViewDelegate

        /// <summary>
        /// The node is toggled in the view model before the header refresh. After that, either the
        /// language message or the selected tags are sent. The cast requires a
        /// RecipeCollectionHeaderViewModel.
        /// </summary>
        public override void NodeCheckedChanged(FilterTreeNode node)
        {
            if (HeaderViewModel != null)
            {
                HeaderViewModel.ToggleTreeNode(node);
                UpdateFilterHeader();
                // Handle language change
                if (node.TagName == BrileRia.Messages.RestClientMessage.Language.Key)
                {
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new BrileRia.Messages.RestClientMessage.Language());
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
            if (HeaderViewModel != null)
            {
                // First() throws on an empty TagFilterStackView, and the cast requires a
                // UIStackView. TreeNodeViews are searched one level down inside nested stack
                // views, and each one found triggers a rebuild that swaps out the tree stack.
                var view = (UIStackView)TagFilterStackView.ArrangedSubviews.First();

                if (view != null && view.Subviews.Count() > 0)
                {
                    foreach (var item in view.Subviews)
                    {
                        if (item is UIStackView)
                        {
                            foreach(var item2 in ((UIStackView)(item)).ArrangedSubviews)
                            {
                                if(item2 is TreeNodeView)
                                BuildTreeOnAddNode(node, (TreeNodeView)item2);
                            }
                        }
                    }
                }

                UpdateFilterHeader();
            }
        }
        #endregion

        // When tag name is clicked
        private void OpenPopover(FilterTreeNode node)
        {
            // Show Popover with time constraint
            if (node.IsDurationTag && !HeaderViewModel.SavedDurationTagMeasure)
            {
                // Store value, so not displaying twice
                HeaderViewModel.SavedDurationTagMeasure = true;

                // Show popover dependent on language
                if (HeaderViewModel.IsNotEnglish)
                {
                    // The popover appears at most once, because the saved flag is set before the
                    // language checks. If neither IsNotEnglish nor IsEnglish holds, the flag is
                    // still consumed and nothing is shown.
                    var popoverView = new PopoverView(new CGRect(200, 18, 95, 23), PopoverWindowDirection.CGPointX20, UIImage.FromBundle("popover_top"));
                    popoverView.Text = "Zeitangaben\nsind Vorschläge";
                    popoverView.TintColor = UIColor.White;
                    popoverView.BackgroundColor = UIColor.White;
                    popoverView.ContainerView.Frame = new CGRect(18, 5, 95, 23);
                    popoverView.MainView.AddArrangedSubview(popoverView.ContainerView);
                    popoverView.AddSubview(popoverView.MainView);
                    popoverView.Frame.Inflate(200, 25);

                    this.BarRightView.AddSubview(popoverView);
                    return;
                }

                if (HeaderViewModel.IsEnglish)
                {
                    // The English variant uses a taller box (41 points against 23) to fit its
                    // longer two-line text.
                    var popoverView = new PopoverView(new CGRect(200, 15, 95, 41), PopoverWindowDirection.CGPointX15, UIImage.FromBundle("popover_top"));
                    popoverView.Text = "Times given\nare suggestions";
                    popoverView.TintColor = UIColor.White;
                    popoverView.BackgroundColor = UIColor.White;
                    popoverView.ContainerView.Frame = new CGRect(18, 5, 100, 40);
                    popoverView.MainView.AddArrangedSubview(popoverView.ContainerView);
                    popoverView.AddSubview(popoverView.MainView);
                    popoverView.Frame.Inflate(200, 25);

                    this.BarRightView.AddSubview(popoverView);
                    return;
                }
            }
        }

        #region Interface Builder
        /// <summary>
        /// The outlets below are connected by name from the cell's Interface Builder layout.
        /// </summary>
        [Outlet]
		private UIKit.UIView BarLeftView { get; set; }


		[Outlet]
		private UIKit.NSLayoutConstraint BarRightFavoriteTrailingConstraint { get; set; }


		[Outlet]
		private UIKit.NSLayoutConstraint BarRightInfoTrailingConstraint { get; set; }


		[Outlet]
		private UIKit.UIView BarRightOuterView { get; set; }


		[Outlet]
		private UIKit.NSLayoutConstraint BarRightSuperviewTrailingConstraint { get; set; }


		[Outlet]
		private UIKit.UIView BarRightView { get; set; }


		[Outlet]
		private UIKit.UIView DifficultyContainerView { get; set; }


		[Outlet]
		private UIKit.NSLayoutConstraint DifficultyDurationHeightConstraint { get; set; }


		[Outlet]
		private UIKit.UIStackView DifficultyDurationStackView { get; set; }


		[Outlet]
		private UIKit.UIView DurationContainerView { get; set; }


		[Outlet]
		private UIKit.NSLayoutConstraint FilterBarRightTrailingConstraint { get; set; }


		[Outlet]
		private UIKit.UIButton FilterFavoriteButton { get; set; }


		[Outlet]
		private UIKit.UIImageView FilterFavoriteImageView { get; set; }


		[Outlet]
		private UIKit.UIImageView FilterImageView { get; set; }


		[Outlet]
		private UIKit.UIButton FilterInfoButton { get; set; }


		[Outlet]
		private UIKit.UIImageView FilterInfoImageView { get; set; }


		[Outlet]
		private UIKit.UILabel FilterLabel { get; set; }


		[Outlet]
		private UIKit.UIButton FilterToggleButton { get; set; }


		[Outlet]
		private UIKit.NSLayoutConstraint TagFilterHeightConstraint { get; set; }


		/// <summary>
		/// Holds the tree stack: BuildTreeOnAddNode replaces its first arranged subview, and
		/// NodeCollapsedChanged reads that subview back.
		/// </summary>
		[Outlet]
		private UIKit.UIStackView TagFilterStackView { get; set; }
		#endregion
		private void ReleaseDesignerOutlets()
        {
		}
    }
}
