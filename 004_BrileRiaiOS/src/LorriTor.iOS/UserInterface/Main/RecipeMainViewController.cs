/*
 * Main recipe screen with a scroll-to-top button whose tap resets paging on the shared recipe list
 * view model, and a segue hook that hands picture picking to the image service. The button handler
 * is attached in ViewDidLoad and detached in Dispose before the outlets are released.
 */
using System;
using System.CodeDom.Compiler;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using BrileRia.Services;
using BrileRia.ViewModel;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main
{
    [Register("RecipeMainViewController")]
    public class RecipeMainViewController : UIViewController
    {
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            ScrollToTopButton.TouchUpInside += ScrollToTopButtonTouchUpInside;
        }

        /// <summary>
        /// Prepares for the segue.
        /// </summary>
        /// <param name="segue"></param>
        /// <param name="sender"></param>
        public override void PrepareForSegue(UIStoryboardSegue segue, Foundation.NSObject sender)
        {
            base.PrepareForSegue(segue, sender);
            // The service decides from the segue and sender whether this is a pick-or-take-picture
            // request; only in that case does it receive the navigation controller.
            if (CommonServices.SelectImageService.ViewPickAndTakePictureRequested(segue, sender))
            {
                CommonServices.SelectImageService.PickAndTakePicture(NavigationController);
            }
        }

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing has to come before ReleaseDesignerOutlets, which nulls
            // ScrollToTopButton; after that the handler could no longer be detached from the
            // button.
            if (ScrollToTopButton != null)
            {
                ScrollToTopButton.TouchUpInside -= ScrollToTopButtonTouchUpInside;
            }
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

        void ScrollToTopButtonTouchUpInside(object sender, EventArgs e)
        {
           // The tap resets paging on the shared view model rather than scrolling any view owned
           // by this controller.
           Locator.RecipeListViewModel.ResetPaging();
        }

        #region Outlets

        [Outlet]
        UIButton ScrollToTopButton { get; set; }

        #endregion

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ScrollToTopButton != null)
            {
                ScrollToTopButton.Dispose();
                ScrollToTopButton = null;
            }
        }
    }
}
