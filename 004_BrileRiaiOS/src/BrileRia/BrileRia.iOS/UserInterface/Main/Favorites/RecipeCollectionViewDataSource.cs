/*
 * Defines the recipe collection's sections and loads recipe images into cells. LoadCachedImage
 * first looks for the image in the local file cache and, on a hit, loads it from disk
 * synchronously. On a miss, it has SDWebImage download the image into the view, scaling down large
 * images, and it writes each successful download back to the file cache so later calls take the
 * disk path.
 */
using System;
using CoreGraphics;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.Cache;
using BrileRia.Code.Managers;
using BrileRia.iOS.UserInterface.Main.RecipeFilter;
using BrileRia.Messages;
using BrileRia.ViewModel.MainVM;
using BrileRia.Web;
using UIKit;
using System.Collections.Generic;
using SDWebImage;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    public class RecipeCollectionViewDataSource : UICollectionViewDataSource
    {
        #region Public Constants
        /// <summary>
        /// The member order fixes the integer section indexes, with Welcome at 0 and Recipes at 4.
        /// The flow layout delegate relies on these values when it checks indexPath.Section.
        /// </summary>
        public enum Sections
        {
            Welcome,
            Header,
            Start,
            Filter,
            Recipes,
            NoRecipesFound
        }
        #endregion

        #region Protected Constants
        protected const string ImageNameFilterFavoriteGray = "heart_grey";
        protected const string ImageNameFilterFavoriteRed = "heart_red";
        #endregion

        #region Private Variables
        private readonly Dictionary<Uri, UIImage> _cachedImages;
        private readonly Action _filterChangedAction;
        #endregion

        #region Properties
        public UITraitCollection Traits { private get; set; }

        private RecipeFilterViewModel _recipeFilter {
            get;
        }
        #endregion

        #region Constructors
        public RecipeCollectionViewDataSource(Action filterChanged, StartScreenViewModel.StartScreenState screenState) : base()
        {
            _cachedImages = new Dictionary<Uri, UIImage>();
            _filterChangedAction = filterChanged;
  
        }
        #endregion
        #region Private Methods
        private void LoadCachedImage(UIImageView imageView, Uri uri)
        {
            if (FileCache.IsInCache(uri, out var filePath))
            {
                imageView.Image = UIImage.FromFile(filePath);
            }
            else
            {
                // The completion block runs after the view has been handed the URL. A failed
                // download is only logged, and with a null placeholder the view stays without an
                // image.
                imageView.SetImage(new NSUrl(uri.ToString()), placeholder: null, options: SDWebImageOptions.ScaleDownLargeImages, completedBlock: (image, error, cacheType, imageUrl) =>
                   {
                       if (error != null)
                           Console.WriteLine($"Image Load Failed : {error} {imageUrl}");
                       else
                       {
                        FileCache.AddToCache(uri, image);
                       }
                   });
            }
        }
        #endregion
    }
}
