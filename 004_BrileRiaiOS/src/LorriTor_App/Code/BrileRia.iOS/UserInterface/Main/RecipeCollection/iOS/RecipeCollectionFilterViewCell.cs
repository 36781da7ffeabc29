/*
 * A collection view cell holding a filter panel: a strip of buttons, a slide-out filter view with
 * a tree of checkable filter nodes, and a web-view background. AwakeFromNib wires the buttons, a
 * pan gesture and the transition delegate, and Dispose unhooks the same button handlers. When the
 * filter is active and the requested orientation or alignment changes, LayoutSubviews moves the
 * button panel, swaps constraints and rescales the background. Subclasses fill the tree through
 * BuildTree and BuildTreeOnAddNode. The protected helpers keep the nodes' collapse state, checkbox
 * state and option heights in step with their views.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BrileRia.iOS.UserInterface.Components.Button;
using BrileRia.iOS.UserInterface.Components.TreeNode;
using BrileRia.iOS.UserInterface.TransitionDelegate;

using RecipeDatabaseClient.Filters;

using Foundation;

using UIKit;
using GalaSoft.MvvmLight.Helpers;


namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
	public abstract partial class RecipeCollectionFilterViewCell : UICollectionViewCell, IFilterTreeNodeDelegate
	{
		#region Properties

		/// <summary>
		/// Write-only from outside and read only by this class; it gates the constraint
		/// rearrangement in LayoutSubviews.
		/// </summary>
		public bool FilterActive { set; private get; }
        /// <summary>
        /// Virtual, so an override can react when the filter button flips it.
        /// </summary>
        public virtual bool Visible { set; private get; }
		/// <summary>
		/// Requested layout values; LayoutSubviews compares them with its cached
		/// mOrientationVertical and mAlignmentLeft and rearranges only on a difference.
		/// </summary>
		public bool OrientationVertical { set; private get; }
		public bool AlignmentLeft { set; private get; }
		public Action FilterChangedAction { set; private get; }

		#endregion

		#region Constructors

		public override void AwakeFromNib( )
		{
			base.AwakeFromNib( );

            mButtonPanelView.BackgroundColor = UIColor.Clear;
			mButtonPanelCollectionViewLayout.ScrollDirection = UICollectionViewScrollDirection.Horizontal;
			mButtonPanelCollectionView.BackgroundColor = UIColor.Clear;
			// Keeps the collection view's background view behind its cells.
			mButtonPanelCollectionView.SendSubviewToBack( mButtonPanelCollectionView.BackgroundView );

			mFilterView.BackgroundColor = UIColor.Clear;

			mFilterButton.TouchUpInside += FilterToggleButtonTouchUpInside;

			// The web view starts fully transparent.
			mWebView.Layer.Opacity = 0;

			// A minimum and maximum zoom of 1 means pinching cannot zoom the filter scroll view.
			mFilterViewScrollView.MinimumZoomScale = 1f;
			mFilterViewScrollView.MaximumZoomScale = 1f;
			mFilterViewScrollView.BackgroundColor = UIColor.Clear;

			mFilterTreeNodesView.BackgroundColor = UIColor.Clear;

			// The recognizer sends HandlePan: to mFilterView, so that view must respond to this
			// selector.
			UIPanGestureRecognizer panGesture = new UIPanGestureRecognizer( );
			panGesture.AddTarget( mFilterView, new ObjCRuntime.Selector( "HandlePan:" ) );
			mFilterView.AddGestureRecognizer( panGesture );

			mFilterView.TransitionDelegate = new FilterViewTransitionDelegate( );

			mFilterInfoButton.TouchUpInside += FilterInfoButtonTouchUpInside;
			mFilterFavoriteButton.TouchUpInside += FilterFavoriteButtonTouchUpInside;

			// Favourites start empty on every cell load.
			FavouriteRecipes = new List<ulong>( );

            //
            // Apply our own strings
            //
            mTitleLabel.Text = NSBundle.MainBundle.LocalizedString( "RecipeCollection_FilterView_Favorite", "" );
            mFilterResetLabel.Text = NSBundle.MainBundle.LocalizedString( "RecipeCollection_FilterView_Reset", "" );
        }

		/// <summary>
		/// Removes the three button handlers that AwakeFromNib attached, keeping subscriptions
		/// paired.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );

			mFilterButton.TouchUpInside -= FilterToggleButtonTouchUpInside;

			mFilterInfoButton.TouchUpInside -= FilterInfoButtonTouchUpInside;
			mFilterFavoriteButton.TouchUpInside -= FilterFavoriteButtonTouchUpInside;
		}

		#endregion

		#region Helpers

		public override void LayoutSubviews( )
		{
			base.LayoutSubviews( );

			// Default ratio when no rearrangement runs: 1 + 2 × 0.055 = 1.11.
			float backgroundScaleMarginRatio = 1f + 2f * 0.055f;

			// The cached values are updated first, so later layout passes skip this block until
			// another orientation or alignment change arrives.
			if ( FilterActive && ( mOrientationVertical != OrientationVertical || mAlignmentLeft != AlignmentLeft ) )
			{
				mOrientationVertical = OrientationVertical;
				mAlignmentLeft = AlignmentLeft;

				// Vertical centres the panel on the filter view's mid X and the cell's vertical
				// middle; horizontal uses the cell's horizontal middle and the filter view's mid
				// Y.
				mButtonPanelView.Layer.Position = mOrientationVertical ? new CoreGraphics.CGPoint( mFilterView.Frame.GetMidX( ), Bounds.Height * 0.5f ) : new CoreGraphics.CGPoint( Bounds.Width * 0.5f, mFilterView.Frame.GetMidY( ) );

				mButtonPanelToFilterViewLayoutConstraint.SafeConstant = ( float ) mButtonPanelToFilterHorizontalViewSpacing.Constant;
				mFilterViewToButtonPanelLayoutConstraint.SafeConstant = ( float ) mFilterHorizontalViewToButtonPanelSpacing.Constant;
				mButtonPanelToSuperViewLayoutConstraint.SafeConstant = ( float ) mButtonPanelToSuperViewLayout.Constant;
				mBackgroundCollectionViewLayoutConstraint.SafeConstant = ( float ) ( mOrientationVertical ? -mBackgroundCollectionViewHeightConstraint.Constant : -mBackgroundCollectionViewWidthConstraint.Constant );
				mFilterToSuperViewLayoutConstraint.SafeConstant = 5;

				// Orientation picks the vertical or horizontal spacing constant, and left
				// alignment negates it; for example, vertical, left-aligned with a spacing of 8
				// gives -8.
				mFilterViewToButtonPanelLayoutConstraint.Constant = mOrientationVertical ? mAlignmentLeft ? -( float ) mFilterVerticalViewToButtonPanelSpacing.Constant : ( float ) mFilterVerticalViewToButtonPanelSpacing.Constant : mAlignmentLeft ? -( float ) mFilterHorizontalViewToButtonPanelSpacing.Constant : ( float ) mFilterHorizontalViewToButtonPanelSpacing.Constant;
				mButtonPanelToFilterViewLayoutConstraint.Constant = mOrientationVertical ? mAlignmentLeft ? -( float ) mButtonPanelToFilterVerticalViewSpacing.Constant : ( float ) mButtonPanelToFilterVerticalViewSpacing.Constant : mAlignmentLeft ? -( float ) mButtonPanelToFilterHorizontalViewSpacing.Constant : ( float ) mButtonPanelToFilterHorizontalViewSpacing.Constant;

				// Vertical pins the button panel's left and right edges; horizontal centres it
				// vertically instead. The top constraint is always off.
				mButtonPanelViewLeftConstraint.Active = mOrientationVertical;
				mButtonPanelViewCenterYConstraint.Active = !mOrientationVertical;
				mButtonPanelViewTopConstraint.Active = false;
				mButtonPanelViewRightConstraint.Active = mOrientationVertical;

				// Exactly one filter-view edge constraint ends up active: horizontal uses right,
				// or left when left-aligned; vertical uses top, or bottom when left-aligned.
				mFilterViewRightConstraint.Active = !mOrientationVertical ? !mAlignmentLeft : false;
				mFilterViewLeftConstraint.Active = !mOrientationVertical ? mAlignmentLeft : false;
				mFilterViewTopConstraint.Active = mOrientationVertical ? !mAlignmentLeft : false;
				mFilterViewBottomConstraint.Active = mOrientationVertical ? mAlignmentLeft : false;

				// Ratio = 1 + 2 × (panel thickness + half the cell size + |spacing|) / web view
				// size along the same axis. For example, vertical with panel width 60, cell width
				// 300, spacing -10 and web view width 400 gives 1 + 440/400 = 2.1. Float division
				// means a zero-size web view yields infinity.
				backgroundScaleMarginRatio = 1f + 2f * ( float ) ( mOrientationVertical ? mButtonPanelViewWidthConstraint.Constant + Bounds.Width * 0.5f + Math.Abs( mButtonPanelToFilterVerticalViewSpacing.Constant ) : mButtonPanelViewHeightConstraint.Constant + Bounds.Height * 0.5f + Math.Abs( mButtonPanelToFilterHorizontalViewSpacing.Constant ) ) / ( float ) ( mOrientationVertical ? mWebView.Bounds.Width : mWebView.Bounds.Height );
			}



			// A background whose margin is exactly 1 stays at 1 apart from the vertical bump
			// below. Both `as` casts assume these concrete types; any other type yields null and
			// the access throws.
			if ( ( ( mFilterBackgroundCollectionView as RecipeCollectionFilterWebBackgroundCollectionView ).BackgroundView as FilterWebBackgroundView ).BackgroundSizeMargin == 1f )
				backgroundScaleMarginRatio = 1f;

			// The background for the vertical collectionview needs a small modification
			if ( mOrientationVertical )
				backgroundScaleMarginRatio += 0.03f;

			// Targets the last background item, or the one before it when a QR code filter view
			// exists; for example, 5 filter views plus a QR view gives item 3.
			NSIndexPath backgroundIndexPath = NSIndexPath.FromRowSection( mFilterViews.Count( ) - 1 - ( mQRCodeFilterView is null ? 0 : 1 ), 0 );
			mFilterBackgroundCollectionView.ScrollToItem( backgroundIndexPath, UICollectionViewScrollPosition.Right, false );

			// Assigns only on a change, so an unchanged margin does not go through the setter on
			// every layout pass.
			if ( backgroundScaleMarginRatio != ( ( mFilterBackgroundCollectionView as RecipeCollectionFilterWebBackgroundCollectionView ).BackgroundView as FilterWebBackgroundView ).BackgroundSizeMargin )
				( ( mFilterBackgroundCollectionView as RecipeCollectionFilterWebBackgroundCollectionView ).BackgroundView as FilterWebBackgroundView ).BackgroundSizeMargin = backgroundScaleMarginRatio;
		}

		/// <summary>
		/// Empty hook; subclasses add their filter nodes under parentNode.
		/// </summary>
		protected virtual void BuildTree( FilterTreeNode parentNode )
		{
		}

		/// <summary>
		/// Row heights: level 1 gets 50, level 0 gets 30 when FilterNode has children and 50
		/// otherwise, and deeper levels keep their own height.
		/// </summary>
		protected virtual void BuildTreeOnAddNode( FilterTreeNode node, TreeNodeView view )
		{
			view.ExpandedByDefault = !node.Collapsed;

			if ( node.LevelIndex == 1 )
				view.HeightConstraint = 50;
			else if ( ( node.LevelIndex == 0 ) && !( FilterNode is null ) && ( FilterNode.Children.Any( ) ) )
				view.HeightConstraint = 30;
			else if ( node.LevelIndex == 0 )
				view.HeightConstraint = 50;

			// Build FilterTree
			if ( node.Children.Any( ) )
			{
				// Nodes with children become tree child views. Their option height is 30 at level
				// 1, or 30 + 6 × Statistics[0] for ingredient parent views. Other levels get 30 /
				// 10 × 13, which is 39 in integer arithmetic.
				TreeChildNodes<TreeNodeView>( ).Add( view );

				if ( node.LevelIndex == 1 )
				{
					view.OptionHeightConstraint = 30;
					// Special case for ingredients which heights are recalculated
					if ( ( view as IngredientParentTreeNodeView ) != null )
						view.OptionHeightConstraint = 30 + 6 * node.Statistics[ 0 ];
				}
				else
					view.OptionHeightConstraint = 30 / 10 * 13;
			}
			else if ( !( FilterNode is null ) && ( FilterNode.Children.Count( ) > 0 ) && node.LevelIndex == 0 )
			{
				// A childless top-level node, when the filter has children, is still listed but
				// reserves no option height.
				TreeChildNodes<TreeNodeView>( ).Add( view );

				view.OptionHeightConstraint = 0;
			}
			else
			{
				// Any other leaf is chained after the current last view; the ingredient link is
				// set only for levels below 3.
				TreeLastView( ).NextChildTreeNodeView = view;
				if ( view.LevelIndex < 3 )
				{
					TreeLastView( ).NextChildIngredientTreeNodeView = view;
				}

				TreeLastView( ).NextLastParentTreeNodeView = view;
			}
		}

		/// <summary>
		/// Copies node.Collapsed to every descendant. Descendants whose delegate is not a filter
		/// cell are skipped untouched, and ones without a view get the state but no height change
		/// or animation.
		/// </summary>
		protected void NodeCollapsedChangedDescendants( FilterTreeNode node )
		{
			if ( ( node is null ) || !node.Descendants.Any( ) )
				return;

			foreach ( var childNode in node.Descendants )
			{
				if ( ( childNode.NodeDelegate as RecipeCollectionFilterViewCell ) is null )
					continue;
				TreeNodeView view = ( childNode.NodeDelegate as RecipeCollectionFilterViewCell ).TreeView.TreeChildViewForNode( childNode );

				childNode.Collapsed = node.Collapsed;

				if ( view is null )
					continue;

				// Collapsing subtracts the child's option height from this cell's tree and
				// expanding adds it back, so collapse and expand must alternate to keep the total
				// balanced.
				if ( view.OptionHeightConstraint.HasValue )
                {
					if ( childNode.Collapsed )
						TreeView.OptionHeightConstraint -= view.OptionHeightConstraint.Value;
					else
						TreeView.OptionHeightConstraint += view.OptionHeightConstraint.Value;
                }

				if ( childNode.Collapsed )
					view.CollapseNode( true );
				else
					view.ExpandNode( true );
			}
		}

		/// <summary>
		/// Walks the ancestors of this cell's tree root rather than those of node. Each checked or
		/// partly checked ancestor becomes unchecked, and its option, keyed by Statistics[1], is
		/// removed only when node has no filter node.
		/// </summary>
		protected void CheckAncestors( FilterTreeNode node )
		{
			foreach ( var ancestor in TreeView.Node.Ancestors )
			{
				if ( ancestor.checkBoxState == TreeNodeCheckBoxState.Unchecked )
					continue;

				ancestor.checkBoxState = TreeNodeCheckBoxState.Unchecked;
				ancestor.IntermediateCheckboxGroup = false;

				if ( !node.FilterNodeExists( ) )
					FilterNode.RemoveOption( ancestor.Statistics[ 1 ] );
			}
		}

		/// <summary>
		/// Mirror of CheckAncestors: unchecked descendants become checked. The option is removed
		/// only when node has no filter node and this descendant's checked children equal node's
		/// child count.
		/// </summary>
		protected void CheckDescendants( FilterTreeNode node )
		{
			foreach ( var descendant in TreeView.Node.Descendants )
			{
				if ( descendant.checkBoxState == TreeNodeCheckBoxState.Checked )
					continue;

				descendant.checkBoxState = TreeNodeCheckBoxState.Checked;
				descendant.IntermediateCheckboxGroup = false;

				var children = descendant.Children.Where( childNode => childNode.checkBoxState == TreeNodeCheckBoxState.Checked ).ToList( );

				if ( !node.FilterNodeExists( ) && children.Any( ) && ( node.Children.Count == children.Count( ) ) )
					FilterNode.RemoveOption( descendant.Statistics[ 1 ] );
			}
		}

		/// <summary>
		/// Resets only the views of FilterNode's direct children; their model checkbox state is
		/// left as it is.
		/// </summary>
		protected void UnCheckCollapseAll( )
		{
			for ( int i = 0; i < FilterNode.Children.Count; i++ )
			{
				TreeNodeView nodeView = mFilterTreeNodesHandler.TreeView.TreeChildViewForNode( FilterNode.Children[ i ] );
				if ( nodeView != null )
				{
					nodeView.mCheckBoxButton.SetState( CheckBoxButton.CheckBoxStateUnchecked );
					nodeView.mCheckBoxLabel.Text = string.Empty;
				}
			}
		}


		/// <summary>
		/// Rebuilds checkbox views from the model. Each unchecked descendant with checked
		/// descendants of its own becomes partially checked, and those checked views are ticked and
		/// labelled.
		/// </summary>
		protected void TreeUpdate( )
		{
			if ( TreeView is null )
				return;

			for ( int i = 0; i < FilterNode.Descendants.Count; i++ )
			{
				TreeNodeView nodeView = TreeView.TreeChildViewForNode( FilterNode.Descendants[ i ] );

				if ( nodeView is null )
					continue;

				if ( nodeView.Node.checkBoxState != TreeNodeCheckBoxState.Unchecked )
					continue;

				nodeView.mCheckBoxButton.SetState( CheckBoxButton.CheckBoxStateUnchecked, false );
				nodeView.Node.IntermediateCheckboxGroup = true;
				nodeView.mCheckBoxLabel.Text = string.Empty;

				var state = false;

				foreach ( var child in nodeView.Node.Descendants.Where( x => x.checkBoxState == TreeNodeCheckBoxState.Checked ).ToList( ) )
				{
					nodeView.Node.checkBoxState = TreeNodeCheckBoxState.PartialChecked;
					nodeView.Node.IntermediateCheckboxGroup = false;

					TreeNodeView viewNode = nodeView.TreeChildViewForNode( child );

					if ( !( viewNode is null ) )
					{
						viewNode.mCheckBoxButton.SetState( CheckBoxButton.CheckBoxStateChecked, false );
						viewNode.mCheckBoxLabel.Text = viewNode.AttributedLabel( ).Value;
					}

					state = true;
				}

				// A partially checked parent shows its attributed label and skips the rest of the
				// loop body.
				if ( state )
				{
					nodeView.Node.checkBoxState = TreeNodeCheckBoxState.PartialChecked;
					nodeView.Node.IntermediateCheckboxGroup = false;

					string label = nodeView.AttributedLabel( ).Value;

					nodeView.mCheckBoxLabel.Text = label;

					continue;
				}

				foreach ( var descendant in nodeView.Node.Descendants )
				{
					TreeNodeView viewNode = nodeView.TreeChildViewForNode( descendant );

					if ( !descendant.Collapsed )
						continue;

					if ( descendant.checkBoxState != TreeNodeCheckBoxState.Checked )
						continue;

					if ( viewNode is null )
						continue;

					viewNode.mCheckBoxButton.SetState( CheckBoxButton.CheckBoxStateChecked, false );
					viewNode.mCheckBoxLabel.Text = viewNode.AttributedLabel( ).Value;

					state = true;
				}

				if ( !state )
					continue;

				nodeView.Node.IntermediateCheckboxGroup = false;
				nodeView.Node.checkBoxState = TreeNodeCheckBoxState.PartialChecked;

				string labelText = nodeView.AttributedLabel( ).Value;

				nodeView.mCheckBoxLabel.Text = labelText;
			}
		}

		/// <summary>
		/// Removes and disposes every arranged view and its direct subviews, then disposes the
		/// stack view itself.
		/// </summary>
		protected void ClearTreeStackView( )
		{
			if ( mStackView is null )
				return;

			foreach ( UIView view in mStackView.Subviews )
			{
				view.RemoveFromSuperview( );

				if ( view.Subviews.Any( ) )
				{
					foreach ( UIView subview in view.Subviews )
					{
						subview.RemoveFromSuperview( );

						subview.Dispose( );
					}
				}

				mStackView.RemoveArrangedSubview( view );

				view.RemoveFromSuperview( );

				view.Dispose( );
			}

			mStackView.Dispose( );
		}

		void FilterToggleButtonTouchUpInside( object sender, EventArgs e )
		{
			Visible = !Visible;
		}

		/// <summary>
		/// Scrolls to the top and expands every node with animations off, then restores the
		/// previous animation setting.
		/// </summary>
		void FilterInfoButtonTouchUpInside( object sender, EventArgs e )
		{
			mFilterViewScrollView.ContentOffset = new CoreGraphics.CGPoint( 0, 0 );

			var UIAction = mFilterTreeNodesHandler.TreeView.AnimationsEnabled;
			mFilterTreeNodesHandler.TreeView.AnimationsEnabled = false;

			mFilterTreeNodesHandler.TreeView.ExpandAll( );

			mFilterTreeNodesHandler.TreeView.AnimationsEnabled = UIAction;
		}

		void FilterFavoriteButtonTouchUpInside( object sender, EventArgs e )
		{
			// Passes the negation of the current favourites flag, so each tap toggles the filter;
			// the resulting count goes to ActiveRecipesNumberAction when one is set.
			var numberOfFilteredRecipes = mRecipeListingBEO.FilterRecipesWithFavorites( !RecipeListingBEO.FilteredWithFavorites );

			if ( ActiveRecipesNumberAction != null )
			{
				ActiveRecipesNumberAction( numberOfFilteredRecipes );
			}
		}

		#endregion
    }
}
