using System;
using System.CodeDom.Compiler;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.iOS.Utils;
using BrileRia.Messages;
using BrileRia.Model;
using BrileRia.Services;
using BrileRia.ViewModel;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    [Register("RecipeCollectionViewCell")]
    public partial class RecipeCollectionViewCell : UICollectionViewCell
    {
        static RecipeCollectionViewCell()
        {
        }

        #region Outlets

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIActivityIndicatorView ActivityIndicator { get; set; }


        [Outlet]
        UIButton FavoriteButton { get; set; }


        [Outlet]
        UIImageView FavoriteImageView { get; set; }

        
        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIImageView ImageBackground { get; set; }


        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel LabelTitle { get; set; }

        [Outlet]
        UIView LabelTitleContainerView { get; set; }


        [Outlet]
        UIButton TileButton { get; set; }

        #endregion

        #region Life Cycle
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            FavoriteButton.TouchUpInside += FavoriteButtonTouchUpInside;
            TileButton.TouchUpInside += ViewCellButtonTouchUpInside;
        }

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            FavoriteButton.TouchUpInside -= FavoriteButtonTouchUpInside;
            TileButton.TouchUpInside -= ViewCellButtonTouchUpInside;

            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }
        #endregion

        #region Events
        void FavoriteButtonTouchUpInside(object sender, EventArgs e)
        {
            if (!ShowFavorites)
            {
                if (CommonServices.SettingsService.DimmedBrightness > 0.0f)
                {
                    CommonServices.SettingsService.DimmedBrightness = 0.0f;
                    Messenger.Default.Send(new ColorSetFlagChangedMessage(false));
                }
            }
        }

        void ViewCellButtonTouchUpInside(object sender, EventArgs e) { }
        #endregion

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ActivityIndicator != null)
            {
                ActivityIndicator.Dispose();
                ActivityIndicator = null;
            }

            if (FavoriteButton != null)
            {
                FavoriteButton.Dispose();
                FavoriteButton = null;
            }

            if (FavoriteImageView != null)
            {
                FavoriteImageView.Dispose();
                FavoriteImageView = null;
            }

            if (ImageBackground != null)
            {
                ImageBackground.Dispose();
                ImageBackground = null;
            }

            if (LabelTitle != null)
            {
                LabelTitle.Dispose();
                LabelTitle = null;
            }

            if (LabelTitleContainerView != null)
            {
                LabelTitleContainerView.Dispose();
                LabelTitleContainerView = null;
            }

            if (TileButton != null)
            {
                TileButton.Dispose();
                TileButton = null;
            }
        }
    }
}
