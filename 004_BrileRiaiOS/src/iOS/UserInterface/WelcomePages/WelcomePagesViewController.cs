/*
 * Runs the welcome flow. A top bar, a page indicator and left and right buttons frame an embedded
 * PageViewController that shows one WelcomePage at a time. The shared WelcomePagesVM owns the page
 * list and CurrentPage. A button tap asks the view model to step (PotAdded or PotAlreadyAdded).
 * This controller then reads CurrentPage back, shows that page and reloads the child page. Once
 * CurrentPage runs past the last page, control passes to the main screen through InitialLoadVM.
 * Language messages re-render the current page until the flow ends or the controller is disposed.
 */
using System;
using System.Linq;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using HobController.HobControl;
using BrileRia.I18n;
using BrileRia.Core.LanguageManagement;
using BrileRia.iOS.UserInterface.Components;
using BrileRia.iOS.UserInterface.InitialLoad;
using BrileRia.iOS.Utils;
using BrileRia.Messages;
using BrileRia.ServiceContracts.Interfaces;
using BrileRia.Utils;
using BrileRia.ViewModel.WelcomePagesVM;
using UIKit;

namespace BrileRia.iOS.UserInterface.WelcomePages
{
    [Register("WelcomePagesViewController")]
    public class WelcomePagesViewController : UIViewController, IWelcomePageDelegate
    {
        /// <summary>
        /// This copies the view model's CurrentPage after each step. LoadPage compares it with
        /// FirstPageIndex to decide whether to run first-page setup.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// Stored by PrepareForSegue from the embed segue. Every page display goes through it.
        /// </summary>
        private PageViewController _pageViewController;

        public InitialLoadViewController InitialLoadViewController { set; private get; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            View.BackgroundColor = UIColor.Clear;

            SetButton(LeftButton, ViewModelLocator.SharedInstance.WelcomePagesVM.LeftButtonTitle);
            SetButton(RightButton, ViewModelLocator.SharedInstance.WelcomePagesVM.RightButtonTitle);

            // This registration lets the view model call LoadMain or PotAdded back on this
            // controller.
            ViewModelLocator.SharedInstance.WelcomePagesVM.Delegate = this;

            LeftButton.TouchUpInside += LeftButtonTouchUpInside;
            RightButton.TouchUpInside += RightButtonTouchUpInside;

            // Starting at FirstPageIndex makes LoadPage run the initial-page setup.
            _currentPage = ViewModelLocator.SharedInstance.WelcomePagesVM.FirstPageIndex;

            LoadPage();

            // This subscription is removed in Dispose, and also in _PotAdded when the flow ends.
            MessagingCenter.Subscribe<RestClientMessage.Language>(this, "UpdateLanguage", HandleRestClientMessageLanguage);
        }

        public override void PrepareForSegue(UIStoryboardSegue segue, NSObject sender)
        {
            if (segue.Identifier == "Container_PageController")
            {
                _pageViewController = segue.DestinationViewController as PageViewController;
            }
        }


        protected override void Dispose(bool disposing)
        {
            MessagingCenter.Unsubscribe<RestClientMessage.Language>(this, "UpdateLanguage");
            base.Dispose(disposing);
        }

        private void LoadPage()
        {
            // The page shown is the view model's CurrentPage entry, not _currentPage. This method
            // relies on PrepareForSegue having already stored the page controller.
            PageControl.Pages = ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages.Count;

            if (_currentPage == ViewModelLocator.SharedInstance.WelcomePagesVM.FirstPageIndex)
            {
                // LoadInitialPage is async void and is not awaited. The rest of this method runs
                // before the first-start check finishes.
                LoadInitialPage();
            }

            PageControl.Pages = ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages.Count;
            PageControl.CurrentPage = ViewModelLocator.SharedInstance.WelcomePagesVM.CurrentPage;

            var welcomePage = ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages[ViewModelLocator.SharedInstance.WelcomePagesVM.CurrentPage];
            BackgroundImageView.Image = welcomePage.LoadBackgroundImage1();

            BackgroundImageView.BackgroundColor = ConstantsColor.MAIN.ToUIColor();
            _pageViewController.ShowPage(welcomePage);

            UIImage image = new UIImage(UIImage.FromFile("Circle_Image").CGImage, 4.0f, UIApplication.SharedApplication.KeyWindow.WindowScene.Screen.Scale, UIImageOrientation.Up);
            // Pattern images from the two circle files serve as the indicator dot colors.
            PageControl.PageIndicatorTintColor = UIColor.FromPatternImage(image);
            UIImage image2 = new UIImage(UIImage.FromFile("Circle_Outline_Image").CGImage, 4.0f, UIApplication.SharedApplication.KeyWindow.WindowScene.Screen.Scale, UIImageOrientation.Up);
            PageControl.CurrentPageIndicatorTintColor = UIColor.FromPatternImage(image2);


            TopBarView.BackgroundColor = ConstantsColor.MAIN.ToUIColor();
            LogoImageView.Image = ImageUtility.LogoImage(ConstantsColor.MAIN);
            if (welcomePage.IsInitialLoadPage)
            {
                // The title image name gets the current language string as its suffix.
                TopAspectImageView.Filename = "TitleImage_" + LanguageManagement.CurrentLanguageString();
                TopAspectImageView.SetNeedsDisplay();
            }

            // The initial page hides the left button and starts the page controller's entry
            // animation. Every other page shows the left button.
            if (welcomePage.IsInitialLoadPage) //first welcome page has no left button
            {
                LeftButton.Hidden = true;

                // Animations only for initial welcome page
                _pageViewController.AnimateForInitialLoad();
            }
            else
            {
                LeftButton.Hidden = false;
            }
        }

        /// <summary>
        /// Starts the container fade-in. On the first app start, it records that start and moves
        /// the page controller to index 1. On later starts the index is left alone.
        /// </summary>
        private async void LoadInitialPage()
        {
            ShowContainer();

            var storageHelper = ViewModelLocator.SharedInstance.StorageHelper;
            if (await storageHelper.GetIsFirstAppStart())
            {
                await storageHelper.SetIsFirstAppStart();

                _pageViewController.SetCurrentIndex(1);
            }
        }

        private void ShowContainer()
        {
            ShowContainerDelayed();
        }

        /// <summary>
        /// The caller is not blocked: the container becomes visible 500 ms later.
        /// </summary>
        private async void ShowContainerDelayed()
        {
            await System.Threading.Tasks.Task.Delay(500);

            PagesContainer.Alpha = 1;
        }

        private void SetButton(UIButton button, I18nString title)
        {
            button.SetTitle(title.Plain, UIControlState.Normal);

            // fits line-end.
            var fontSize = 22.0f;
            // The font shrinks one point per pass until the intrinsic width fits the frame. The
            // first size tried is 21 because the decrement happens before use. A title that
            // already fits keeps its current font.
            while (button.IntrinsicContentSize.Width > button.Frame.Width)
                button.Font = UIFont.SystemFontOfSize(--fontSize);
        }

        #region Button click methods top
        private void LeftButtonTouchUpInside(object sender, EventArgs e)
        {
            // Acts only if the list holds an initial-load page. The break makes _PotAlreadyAdded
            // run at most once per tap.
            foreach (var welcomPage in ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages)
            {
                if (welcomPage.IsInitialLoadPage)
                {
                    _PotAlreadyAdded();
                    break;
                }
            }
        }

        private void RightButtonTouchUpInside(object sender, EventArgs e)
        {
            // Records the first start and confirms the visible page's settings before the view
            // model moves on.
            ViewModelLocator.SharedInstance.StorageHelper.SetIsFirstAppStart();
            _pageViewController.ConfirmSettingsOnCurrentPage();
            _PotAdded();
        }


        #endregion
        #region Button click methods bottom

        /// <summary>
        /// After the view model steps, finds each entry equal to the page the child is showing and
        /// marks it. It then shows the view model's current page and reloads the child. The loop
        /// keeps going after a match.
        /// </summary>
        private void _PotAlreadyAdded()
        {
            ViewModelLocator.SharedInstance.WelcomePagesVM.PotAlreadyAdded();
            _currentPage = ViewModelLocator.SharedInstance.WelcomePagesVM.CurrentPage;

            for (var i = 0; i < ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages.Count; i++)
            {
                var page = ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages[i];
                if (page.Equals(_pageViewController.WelcomePageViewController.WelcomePage))
                {
                    page.SetPotAlreadyAdded();
                    var welcomePage = ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages[ViewModelLocator.SharedInstance.WelcomePagesVM.CurrentPage];
                    _pageViewController.ShowPage(welcomePage);
                    _pageViewController.WelcomePageViewController.ReloadSettings();
                }
            }
        }

        private void _PotAdded()
        {
            ViewModelLocator.SharedInstance.WelcomePagesVM.PotAdded();
            _currentPage = ViewModelLocator.SharedInstance.WelcomePagesVM.CurrentPage;

            // CurrentPage equal to the count means the flow is past the last page. For example,
            // three pages with CurrentPage 3 ends the flow. Both branches of the SelectedIndex
            // check unsubscribe and call LoadMain.
            if (ViewModelLocator.SharedInstance.WelcomePagesVM.CurrentPage >= ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages.Count)
            {
                ViewModelLocator.SharedInstance.StorageHelper.SetIsRestarted(false);
                if (ViewModelLocator.SharedInstance.WelcomePagesVM.SelectedIndex == 0)
                {
                    MessagingCenter.Unsubscribe<RestClientMessage.Language>(this, "UpdateLanguage");

                    ViewModelLocator.SharedInstance.InitialLoadVM.LoadMain();
                }
                else
                {
                    MessagingCenter.Unsubscribe<RestClientMessage.Language>(this, "UpdateLanguage");

                    ViewModelLocator.SharedInstance.InitialLoadVM.LoadMain();
                }
            }
            else
            {
                // Otherwise the next page is shown in place and the child reloads for it.
                var welcomePage = ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages[ViewModelLocator.SharedInstance.WelcomePagesVM.CurrentPage];
                _pageViewController.ShowPage(welcomePage);
                _pageViewController.WelcomePageViewController.ReloadSettings();
            }
        }
        #endregion

        private void LoadPageViewController()
        {
            var welcomePage = ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages[ViewModelLocator.SharedInstance.WelcomePagesVM.CurrentPage];
            _pageViewController.ShowPage(welcomePage);
        }

        private void HandleRestClientMessageLanguage(RestClientMessage.Language obj)
        {
            // The language is stored and reset before the current page is shown again and the
            // child is reloaded.
            ViewModelLocator.SharedInstance.StorageHelper.SetCurrentLanguageSelected(obj.LanguageID);
            LanguageManagement.ResetLanguage(obj.LanguageID);
            var welcomePage = ViewModelLocator.SharedInstance.WelcomePagesVM.WelcomePages[ViewModelLocator.SharedInstance.WelcomePagesVM.CurrentPage];

            _pageViewController.ShowPage(welcomePage);
            _pageViewController.WelcomePageViewController.ReloadSettings();
        }

        public void LoadMain()
        {
            // These public methods are the delegate entry points. PotAdded runs the same advance
            // step as the right button, without setting the first-start flag or confirming
            // settings.
            ViewModelLocator.SharedInstance.InitialLoadVM.LoadMain();
        }

        public void PotAdded()
        {
            _PotAdded();
        }

        /// <summary>
        /// Outlets are connected from the storyboard. ReleaseDesignerOutlets disposes each one.
        /// </summary>
        [Outlet]
        private UIActivityIndicatorView ActivityIndicatorView { get; set; }

        [Outlet]
        private UIImageView BackgroundImageView { get; set; }

        [Outlet]
        private UIButton LeftButton { get; set; }

        [Outlet]
        private UIImageView LogoImageView { get; set; }

        [Outlet]
        private UIPageControl PageControl { get; set; }

        [Outlet]
        private UIView PagesContainer { get; set; }

        [Outlet]
        private UIButton RightButton { get; set; }

        [Outlet]
        private TopAspectImageView TopAspectImageView { get; set; }

        [Outlet]
        private UIView TopBarView { get; set; }

        /// <summary>
        /// Each outlet that is still set is disposed and then cleared. Outlets that are already
        /// null are skipped, so a second call does nothing more.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (ActivityIndicatorView != null)
            {
                ActivityIndicatorView.Dispose();
                ActivityIndicatorView = null;
            }

            if (BackgroundImageView != null)
            {
                BackgroundImageView.Dispose();
                BackgroundImageView = null;
            }

            if (LeftButton != null)
            {
                LeftButton.Dispose();
                LeftButton = null;
            }

            if (LogoImageView != null)
            {
                LogoImageView.Dispose();
                LogoImageView = null;
            }

            if (PageControl != null)
            {
                PageControl.Dispose();
                PageControl = null;
            }

            if (PagesContainer != null)
            {
                PagesContainer.Dispose();
                PagesContainer = null;
            }

            if (RightButton != null)
            {
                RightButton.Dispose();
                RightButton = null;
            }

            if (TopAspectImageView != null)
            {
                TopAspectImageView.Dispose();
                TopAspectImageView = null;
            }

            if (TopBarView != null)
            {
                TopBarView.Dispose();
                TopBarView = null;
            }
        }
    }
}
