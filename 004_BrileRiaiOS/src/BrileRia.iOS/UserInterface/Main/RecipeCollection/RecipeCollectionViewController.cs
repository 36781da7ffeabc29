/*
 * Drives the recipe collection screen by registering cell nibs, installing a data source and
 * delegate built from the view model, and rebuilding the flow layout whenever recipes or the
 * filter change. LoadCollectionView has to run first, because the layout methods obtain the flow
 * layout from the RecipeCollectionViewDelegate that SetupCollectionView installs. Opening or
 * closing the filter passes a new filter height to that delegate. A fresh layout for the current
 * screen size then replaces the result, and the data reloads.
 */
using System;

using CoreGraphics;
using Foundation;
using Firebase.Analytics;
using GalaSoft.MvvmLight.Helpers;
using BrileRia.iOS.UserInterface.Base;
using BrileRia.iOS.UserInterface.Components.Base;
using BrileRia.iOS.UserInterface.Components.TreeNode;
using RecipeDatabaseClient;
using RecipeDatabaseClient.Filters;
using UIKit;
using BrileRia.iOS.UserInterface.Components.UIHelperClasses;
using BrileRia.iOS.UserInterface.Main.Messages;
using AppCenterHelper;
using BrileRia.Messages;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    [Register("RecipeCollectionViewController")]
    public partial class RecipeCollectionViewController : UICollectionViewController
    {
        /// <summary>
        /// Scrolls, with animation, to item 0 of section index 1 and aligns it at the top.
        /// OpenFilter instead goes to row 1 of SectionType.RecipeFilter.
        /// </summary>
        public void ScrollToFilter()
        {
            var target = 1;
            NSIndexPath index = NSIndexPath.FromRowSection(0, target);
            CollectionView.ScrollToItem((NSIndexPath)index, UICollectionViewScrollPosition.Top, true);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// The data source and the delegate share the same ViewModel. The delegate also gets the
        /// starting size and HandleScrolledToItem as its scroll callback.
        /// </summary>
        private void SetupCollectionView(CGSize size)
        {
            CollectionView.DataSource = new RecipeCollectionViewDataSource(this.ViewModel);
            CollectionView.Delegate = new RecipeCollectionViewDelegate(CollectionView, this.ViewModel, size, HandleScrolledToItem);
        }

        /// <summary>
        /// Ignores the item index and sets the stack view screen index to 1 on every call.
        /// </summary>
        private void HandleScrolledToItem(int item)
        {
            ScreenSizeHelper.StackViewScreenIndex = 1;
        }

        /// <summary>
        /// Any change to RecipeCollection rebuilds the layout for the current screen size and
        /// reloads all data without animation, and the event args are never read. The direct cast
        /// requires the RecipeCollectionViewDelegate to be installed already.
        /// </summary>
        private void HandleRecipesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UICollectionViewLayout layout = ((RecipeCollectionViewDelegate)CollectionView.Delegate).CreateFlowLayout(ScreenSizeHelper.GetCurrentRecipeCollectionSize());
            CollectionView.SetCollectionViewLayout(layout, false);
            this.CollectionView.ReloadData();
        }

        /// <summary>
        /// Registers the nibs before SetupCollectionView sets the data source, so each cell ID can
        /// be dequeued as soon as the collection view asks for it.
        /// </summary>
        private void PrepareViewControllerForViewModel()
        {
            // Register nibs for main cells
            this.RegisterNibsForCells();

            // Initialize the collection view to reload when added to RecipeCollection
            ViewModel.RecipeCollection.CollectionChanged += HandleRecipesCollectionChanged;
        }

        private void LoadCollectionView(CGSize toSize)
        {

            PrepareViewControllerForViewModel();

            // Setup Collection View
            SetupCollectionView(toSize);
        }

        /// <summary>
        /// The welcome and header cells are registered every time.
        /// </summary>
        private void RegisterNibsForCells()
        {
            CollectionView.RegisterNibForCell(RecipeCollectionWelcomeViewCell.Nib, RecipeCollectionViewModel.RecipeCollectionWelcomeCellID);
            CollectionView.RegisterNibForCell(RecipeCollectionHeaderViewCell.Nib, RecipeCollectionViewModel.RecipeCollectionHeaderCellID);

            // Without braces, only the start cell registration depends on the language check, so
            // the start cell ID can be dequeued only for a non-English API language.
            if(ApiLanguage.IsNotEnglish())
            CollectionView.RegisterNibForCell(RecipeCollectionStartViewCell.Nib, RecipeCollectionViewModel.RecipeCollectionStartCellID);
        }

        /// <summary>
        /// Does nothing unless our delegate is installed and the screen is in flow mode. It
        /// measures the filter cell first, then jumps to it without animation.
        /// </summary>
        private void OpenFilter()
        {
            if (CollectionView.Delegate is RecipeCollectionViewDelegate && ScreenSizeHelper.CurrentRecipeCollectionScreenIsFlow)
            {
                SetNewFilterHeight();
                NSIndexPath index = NSIndexPath.FromRowSection(1, (int)SectionType.RecipeFilter);
                CollectionView.ScrollToItem((NSIndexPath)index, UICollectionViewScrollPosition.Top, false);
            }
        }

        /// <summary>
        /// Resets the filter section to MyFilterViewController.FilterHeight with an animated layout
        /// change. It then replaces that layout at once with a fresh one and reloads everything.
        /// </summary>
        private void CloseFilter()
        {
            if (CollectionView.Delegate is RecipeCollectionViewDelegate && ScreenSizeHelper.CurrentRecipeCollectionScreenIsFlow)
            {
                UICollectionViewLayout layout = ((RecipeCollectionViewDelegate)CollectionView.Delegate).UpdateFilterHeightFlowLayout(this.CollectionView.CollectionViewLayout, (nfloat)MyFilterViewController.FilterHeight);
                CollectionView.SetCollectionViewLayout(layout, true);
                // Should not be necessary, but sometimes calculation is wrong
                layout = ((RecipeCollectionViewDelegate)CollectionView.Delegate).CreateFlowLayout(ScreenSizeHelper.GetCurrentRecipeCollectionSize());
                CollectionView.SetCollectionViewLayout(layout, false);

                this.CollectionView.ReloadData();
            }
        }

        /// <summary>
        /// Rebuilds the layout, captures the visible index paths, broadcasts UpdateRecipeHeight on
        /// the default MVVM Light messenger, and then reloads only those visible items.
        /// </summary>
        private void FilterTreeChanged()
        {
            UICollectionViewLayout layout = ((RecipeCollectionViewDelegate)CollectionView.Delegate).CreateFlowLayout(ScreenSizeHelper.GetCurrentRecipeCollectionSize());
            CollectionView.SetCollectionViewLayout(layout, false);
            var path = CollectionView.GetIndexPathsForVisibleItems();

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new UpdateRecipeHeight());
            CollectionView.ReloadItems(path);

        }

        private void SetNewFilterHeight()
        {
            // CellForItem returns null for a cell that is not visible, and in that case the filter
            // height stays unchanged.
            var view = (RecipeCollectionFilterRegularViewCell)CollectionView.CellForItem(NSIndexPath.FromRowSection(1, (int)SectionType.RecipeFilter));

            if (view != null)
            {
                // Casting to nint drops the fraction, so a fitted height of 180.6 becomes 180.
                nint height = (nint)view.ContentView.SystemLayoutSizeFittingSize(UIView.UILayoutFittingCompressedSize).Height;

                // The result is clamped to at least FilterHeight. With FilterHeight 250, a fitted
                // height of 180 becomes 250, while a fitted height of 400 stays 400.
                if (height <= MyFilterViewController.FilterHeight)
                {
                    height = (nint)MyFilterViewController.FilterHeight;
                }

                UICollectionViewLayout layout = ((RecipeCollectionViewDelegate)CollectionView.Delegate).UpdateFilterHeightFlowLayout(this.CollectionView.CollectionViewLayout, (nfloat)height);
                CollectionView.SetCollectionViewLayout(layout, true);
                // Should not be necessary, but sometimes calculation is wrong
                layout = ((RecipeCollectionViewDelegate)CollectionView.Delegate).CreateFlowLayout(ScreenSizeHelper.GetCurrentRecipeCollectionSize());
                CollectionView.SetCollectionViewLayout(layout, false);

                this.CollectionView.ReloadData();
            }
        }

        // Handle Language change
        private void HandleLanguageChanged(BrileRia.Messages.RestClientMessage.Language message)
        {
            // Trigger a new layout, especial the welcome view needs this because of the language specific welcome texts
            ViewDidLayoutSubviews();
        }

        #region Interface Builder
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
