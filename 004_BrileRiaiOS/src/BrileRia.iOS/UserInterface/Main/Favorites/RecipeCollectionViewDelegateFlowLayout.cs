/*
 * Sizes the recipe collection view's cells and reacts to scrolling and selection. The constructor
 * picks a column count from the container width and orientation, then derives each section's cell
 * size and the number of items per page. DecelerationStarted stores the vertical offset, and
 * DecelerationEnded compares it with the final offset to report the scroll direction, so the two
 * must arrive in that order for the result to mean anything. Selecting a recipe cancels pending
 * image downloads and sends a navigation message for the detail page.
 */
using System;
using CoreGraphics;
using Foundation;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.Cache;
using BrileRia.Messages;
using BrileRia.ViewModel.MainVM;
using SDWebImage;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    public partial class RecipeCollectionViewDelegateFlowLayout : UICollectionViewDelegateFlowLayout
    {
        #region Private Constants
        private const int MinColumns = 2;
        private const int MinColumnsLandscape = 3;

        /// <summary>
        /// Gap in points between cells and between the outer cells and the container edges; it
        /// matches the left and right SectionInset of 6.
        /// </summary>
        private const int CellSpacing = 6;

        /// <summary>
        /// Target cell width used to work out how many columns fit before the minimum column count
        /// is applied.
        /// </summary>
        private const float PreferredWidth = 250f;
        #endregion

        #region Private Variables
        private readonly Action<int> _scrolledDelegate;

        private CGSize _filterCellSize;
        private CGSize _welcomeCellSize;
        private CGSize _headerCellSize;
        private CGSize _startCellSize;
        private CGSize _noSearchResultCellSize;

        private nfloat _lastYOffset;
        #endregion

        #region Public Properties
        public CGSize RecipeCellSize { get; private set; }
        public CGSize FilterCellSize { 
            set {
                _filterCellSize = value;
            } 
        }
        public CGSize ContainerSize { set; private get; }
        public int ItemsPerPage { get; private set; }
        #endregion
        #region Constructors
        public RecipeCollectionViewDelegateFlowLayout(CGSize containerBounds, Action<int> scrolledDelegate, nfloat treeHeight, UITraitCollection traits, StartScreenViewModel.StartScreenState screenState)
        {
            _scrolledDelegate = scrolledDelegate;

            int columns;

            // A compact vertical size class, as in phone landscape, needs at least three columns.
            // For example, width 600 gives floor(600 / 250) = 2, which is raised to 3.
            if (traits.VerticalSizeClass == UIUserInterfaceSizeClass.Compact)
            {
                columns = Math.Max(Convert.ToInt32(Math.Floor(containerBounds.Width / PreferredWidth)), MinColumnsLandscape);
            }
            else
            {
                columns = Math.Max(Convert.ToInt32(Math.Floor(containerBounds.Width / PreferredWidth)), MinColumns);
            }

            // Spreads the columns + 1 gaps over the columns. For width 800 in portrait there are 3
            // columns, so the dividend is 6 * 4 / 3 = 8 and each cell is 800 / 3 - 8 ≈ 258.67.
            // Three cells plus four gaps of 6 then fill exactly 800.
            float widthDividend = ((float)CellSpacing * (float)(columns + 1)) / (float)columns;
            float height = (float)containerBounds.Height;
            float width = (float)(containerBounds.Width / (float)columns) - widthDividend;

            RecipeCellSize = new CGSize(width, height);
            FilterCellSize = new CGSize(width, 70);
            _welcomeCellSize = new CGSize(containerBounds.Width, 70);
            _headerCellSize = new CGSize(containerBounds.Width, treeHeight);
            _startCellSize = new CGSize(containerBounds.Width, containerBounds.Height - treeHeight - 150);
            _noSearchResultCellSize = new CGSize(containerBounds.Width, containerBounds.Height - treeHeight - RecipeCellSize.Height - _filterCellSize.Height);

            SectionInset = new UIEdgeInsets(6, 6, 0, 6);
            ContainerSize = containerBounds;
            // Two rows' worth of cells, so 3 columns give 6 items per page.
            ItemsPerPage = columns * 2;
        }
        #endregion
        #region Public Methods
        public override void DecelerationStarted(UIScrollView scrollView)
        {
            _lastYOffset = scrollView.ContentOffset.Y;
        }

        public override void DecelerationEnded(UIScrollView scrollView)
        {
            bool toTop;

            // The content offset shrinks when scrolling back up, so 0 is reported for upward and 1
            // otherwise. An unchanged offset also reports 1.
            if (_lastYOffset > scrollView.ContentOffset.Y)
            {
                toTop = true;
            }
            else
            {
                toTop = false;
            }

            _scrolledDelegate(toTop ? 0 : 1);
        }

        public override void ItemSelected(UICollectionView collectionView, NSIndexPath indexPath)
        {   
            int section = Convert.ToInt32(indexPath.Section);

            // The section index is compared with the Sections enum's integer value, so only taps
            // in the recipe grid navigate.
            if (section != (int)RecipeCollectionViewDataSource.Sections.Recipes)
            {   
                return;
            }

            var recipe = _recipesCollection.Result[indexPath.Row];

            // In-flight image downloads are cancelled before leaving the grid.
            SDWebImageManager.Shared.ImageDownloader.CancelAllDownloads();

            MessageCenter.Instance.SendNavigationMessage(CanaryPages.RecipeDetail, recipe, NavigationMessage.NavigationKind.Show);
        }
        #endregion
    }
}
