/*
 * Runs the app's main screen: the view of a root navigation controller shared through
 * CommonServices is embedded in a child container, alongside a header, a slide-in menu and a
 * search field. ViewDidLoad embeds that view, hides the menu, sets up the search field and
 * subscribes to navigation, language and color-set notifications. ViewWillAppear and
 * ViewWillDisappear add and remove the button handlers in matching pairs. PrepareForSegue gives
 * the menu controller show and hide actions that animate a left constraint. Finishing a search
 * edit stores the text in the recipe list view model and reloads the list. Dispose detaches and
 * clears the shared navigation controller, then releases the outlets.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Messaging;
using LorriTor.Utils;
using BrileRia.iOS.UserInterface.Main;
using BrileRia.iOS.UserInterface.Main.Menu;
using BrileRia.Messages;
using BrileRia.Services;
using BrileRia.ViewModel;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main
{
    [Register("MainViewController")]
    public class MainViewController : UIViewController
    {
        /// <summary>
        /// Views the did load.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Header logo and menu button visibility follow every navigation, so this handler must
            // be removed in Dispose to keep the shared service from holding this controller.
            Locator.NavigationService.WillNavigateTo += OnWillNavigateTo;

            // The navigation controller is owned by the shared service; only its view is placed
            // here, and its frame is set later in ViewDidAppear.
            ChildContainerView.AddSubview(CommonServices.FragmentNavigationService.RootNavigationController.View);
            // The menu starts hidden; DisplayMenuAction unhides it before sliding it in.
            MenuContainerView.Hidden = true;
            SearchBarInit();
            
            Messenger.Default.RegisterWithLog<RestClientMessage.Language>(this, HandleLanguageChanged);
        }

        /// <summary>
        /// Handlers are added on every appearance and removed on every disappearance, so repeated
        /// show and hide cycles never stack duplicate subscriptions.
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            MenuButton.TouchUpInside += MenuButtonTouchUpInside;
            CooktopManagerButton.TouchUpInside += CooktopManagerButtonTouchUpInside;
            NetworkActivityIndicator.StopAnimating();
            NetworkActivityIndicator.Hidden = true;
            // The search bar height constraint is reset to zero each time the screen appears.
            SearchBarHeightConstraint.Constant = 0;

        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
            MenuButton.TouchUpInside -= MenuButtonTouchUpInside;
            CooktopManagerButton.TouchUpInside -= CooktopManagerButtonTouchUpInside;
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            // Runs after layout has finished, so the container's frame holds its final size when
            // it is copied to the embedded navigation view.
            CommonServices.FragmentNavigationService.RootNavigationController.View.Frame = ChildContainerView.Frame;
                
        }

        /// <summary>
        /// Prepares for the segue.
        /// </summary>
        /// <param name="segue"></param>
        /// <param name="sender"></param>
        public override void PrepareForSegue(UIStoryboardSegue segue, Foundation.NSObject sender)
        {
            base.PrepareForSegue(segue, sender);
            //Create the menu
            if (segue.DestinationViewController is MenuViewController menuViewController)
            {
                // The menu controller gets a fresh handler on each segue, and its two actions
                // capture this controller's menu outlets.
                menuViewController.MenuHandler = new MenuHandler();
                menuViewController.MenuHandler.DisplayMenuAction = () =>
                {
                    MenuContainerView.Hidden = false;
                    // The menu's view is added to the container here, when the menu is first
                    // shown, not during the segue.
                    MenuContainerView.AddSubview(segue.DestinationViewController.View);
                    // Lays out once before the constant changes so the animation starts from the
                    // current off-screen position; the animated LayoutIfNeeded then slides the
                    // menu to 0 over 0.3 seconds.
                    MenuContainerView.LayoutIfNeeded();
                    MenuLeftConstraint.Constant = 0;
                    UIView.Animate(0.3, () =>
                    {
                        MenuContainerView.LayoutIfNeeded();
                    });
                };
                menuViewController.MenuHandler.HideMenuAction = () =>
                {
                    // A left offset of -240 moves the menu off to the left.
                    MenuLeftConstraint.Constant = -240;
                    UIView.Animate(0.3, () =>
                    {
                        MenuContainerView.LayoutIfNeeded();
                    }, () => MenuContainerView.Hidden = true);
                };
            }

        }

        /// <summary>
        /// Called with the current page state: for example, isRoot false, showRedSeparator true and
        /// showSearchBar false hides the menu button, shows a 4-point separator and disables search
        /// input.
        /// </summary>
        public void SetupNavigation(bool isRoot, bool showRedSeparator, bool showSearchBar)
        {
            MenuButton.Hidden = !isRoot;
            HeaderSeparatorHeightContraint.Constant = showRedSeparator ? 4 : 0;
            SearchTextField.Enabled = showSearchBar;
        }

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The shared navigation controller's view is detached and the reference cleared, so
            // the service no longer keeps this screen's hierarchy alive.
            CommonServices.FragmentNavigationService.RootNavigationController.View.RemoveFromSuperview();
            CommonServices.FragmentNavigationService.RootNavigationController = null;
            Locator.NavigationService.WillNavigateTo -= OnWillNavigateTo;

            // Outlets may already be null, so each unsubscribe is guarded; handlers are removed
            // before ReleaseDesignerOutlets disposes the buttons.
            if (MenuButton != null)
            {
                MenuButton.TouchUpInside -= MenuButtonTouchUpInside;
            }
            if (CooktopManagerButton != null)
            {
                CooktopManagerButton.TouchUpInside -= CooktopManagerButtonTouchUpInside;
            }
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

        void MenuButtonTouchUpInside(object sender, EventArgs e)
        {
            // Moves the network activity indicator's right edge to 70 points, then lays out the
            // view and again inside a 0.3-second animation.
            NetworkActivityRightConstraint.Constant = 70;
            View.LayoutIfNeeded();
            UIView.Animate(0.3, View.LayoutIfNeeded);
        }

        void CooktopManagerButtonTouchUpInside(object sender, EventArgs e)
        {
            CommonServices.FragmentNavigationService.Navigate(Constants.COOK_TOP_MANAGER, null);
        }

        #region Events
        void OnWillNavigateTo(object sender, NavigationEventArgs e)
        {
            // The logo and menu button show only on root page transitions; any other navigation
            // hides both.
            LogoImageView.Hidden = !e.RootPageTransition;
            MenuButton.Hidden = !e.RootPageTransition;
        }
        #endregion

        #region SearchBar
        void SearchBarInit()
        {
            // Starts with the width constraint at 0, because isEditing is false.
            UpdateTextFieldWidth(string.Empty, false);
            SearchTextField.AttributedPlaceholder = new Foundation.NSAttributedString(LanguageManager.Instance.GetStringForKey("search_label"), new UIStringAttributes
            {
                ForegroundColor = Colors.Primary,
                Font = CustomFonts.RegularSmall
            });

            // Shows the query already held by the view model, so a search kept from before
            // reappears; a null query becomes an empty string.
            SearchTextField.AttributedText = new Foundation.NSAttributedString(Locator.RecipeListViewModel.SearchQuery ?? "", new UIStringAttributes
            {
                ForegroundColor = Colors.Primary,
                Font = CustomFonts.RegularSmall
            });

            SearchContainer.Layer.BorderWidth = 1;
            SearchContainer.Layer.CornerRadius = 22;
            SearchContainer.Layer.MasksToBounds = true;
            SearchContainer.Layer.ShadowOffset = new CGSize(0, 3);
            // The shadow path comes from the container's bounds at this moment and is not rebuilt
            // when the size changes later.
            SearchContainer.Layer.ShadowPath = UIBezierPath.FromRect(SearchContainer.Bounds).CGPath;
            SearchContainer.Layer.ShadowRadius = 5;
            SearchContainer.Layer.ShadowOpacity = (float)Constants.SHADOW_OPACITY;
            SearchContainer.Layer.Name = "Inactive";
            // Masking is turned off last so the 5-point shadow, offset 3 points down, can draw
            // outside the rounded container.
            SearchContainer.Layer.MasksToBounds = false;

            SearchTextField.EditingChanged += SearchTextFieldEditingChanged;
            SearchTextField.EditingDidEnd += HandleStopSearchEditing;

     

            // The color-set flag sets the opacity of both containers: true gives full opacity, and
            // false uses the settings' dimmed brightness, so a dimmed value of 0.5 makes both half
            // transparent.
            Messenger.Default.Register<ColorSetFlagChangedMessage>(this, (message) =>
            {
                nfloat factor = message.ColorSetFlag ? 1f : Locator.SettingsViewModel.DimmedBrightness;

                MenuContainerView.Alpha = factor;
                ChildContainerView.Alpha = factor;
            });

        }

        void SearchBarDispose()
        {
            SearchTextField.EditingChanged -= SearchTextFieldEditingChanged;
            SearchTextField.EditingDidEnd -= HandleStopSearchEditing;
        }

        /// <summary>
        /// Rebuilds the placeholder from the localized search label with the primary color and
        /// small regular font.
        /// </summary>
        void UpdatePlaceholder(bool visible)
        {
            SearchTextField.AttributedPlaceholder = new Foundation.NSAttributedString(LanguageManager.Instance.GetStringForKey("search_label"), new UIStringAttributes
            {
                ForegroundColor = Colors.Primary,
                Font = CustomFonts.RegularSmall
            });
        }

        /// <summary>
        /// Measures the typed text, or the localized label when the text is blank, in the small
        /// regular font. While editing, the width constraint becomes that width plus 44 points (a
        /// 100-point text gives 144); otherwise it is set to 0. The change is animated over the
        /// shared UI animation duration.
        /// </summary>
        void UpdateTextFieldWidth(string currentText, bool isEditing)
        {
            var tempString = new Foundation.NSString(string.IsNullOrWhiteSpace(currentText) ? LanguageManager.Instance.GetStringForKey("search_label") : currentText);
            var width = tempString.GetSizeUsingAttributes(new UIStringAttributes { Font = CustomFonts.RegularSmall }).Width;
            SearchTextWidthConstraint.Constant = isEditing ? (float)width + 44f : 0;
            UIView.Animate(Constants.UI_ANIMATION_DURATION, ()=> View.LayoutIfNeeded());
        }

        void HandleStopSearchEditing(object sender, EventArgs e)
        {
            // The finished text becomes the view model's query before LoadList runs, so the reload
            // uses this search.
            Locator.RecipeListViewModel.SearchQuery = SearchTextField.Text;
            Locator.RecipeListViewModel.LoadList();
            UpdateTextFieldWidth(SearchTextField.Text, false);
            UpdatePlaceholder(true);
        }

        void SearchTextFieldEditingChanged(object sender, EventArgs e)
        {
            // Called on every keystroke; it refreshes the placeholder and recomputes the width
            // with isEditing false.
            UpdatePlaceholder(false);
            UpdateTextFieldWidth(SearchTextField.Text, false);
        }

        #endregion

        /// <summary>
        /// On a language change the placeholder is rebuilt so the search label appears in the new
        /// language.
        /// </summary>
        void HandleLanguageChanged(RestClientMessage.Language message)
        {
            SearchTextField.AttributedPlaceholder = new Foundation.NSAttributedString(LanguageManager.Instance.GetStringForKey("search_label"), new UIStringAttributes
            {
                ForegroundColor = Colors.Primary,
                Font = CustomFonts.RegularSmall
            });
        }

        #region Outlets

        [Outlet]
        UIView BackgroundView { get; set; }


        [Outlet]
        UIView ChildContainerView { get; set; }


        [Outlet]
        UIButton CooktopManagerButton { get; set; }


        [Outlet]
        UIImageView CooktopManagerImageView { get; set; }


        /// <summary>
        /// Separator height, 4 points when SetupNavigation asks for the red separator and 0
        /// otherwise.
        /// </summary>
        [Outlet]
        NSLayoutConstraint HeaderSeparatorHeightContraint { get; set; }


        [Outlet]
        UIImageView LogoImageView { get; set; }


        [Outlet]
        UIButton MenuButton { get; set; }


        [Outlet]
        UIView MenuContainerView { get; set; }


        [Outlet]
        UIImageView MenuImageView { get; set; }


        /// <summary>
        /// The menu's left offset: 0 when shown and -240 when hidden.
        /// </summary>
        [Outlet]
        NSLayoutConstraint MenuLeftConstraint { get; set; }


        [Outlet]
        UIActivityIndicatorView NetworkActivityIndicator { get; set; }


        [Outlet]
        NSLayoutConstraint NetworkActivityRightConstraint { get; set; }


        [Outlet]
        NSLayoutConstraint SearchBarHeightConstraint { get; set; }


        [Outlet]
        UIView SearchContainer { get; set; }


        [Outlet]
        UIImageView SearchImageView { get; set; }


        [Outlet]
        UITextField SearchTextField { get; set; }


        /// <summary>
        /// Search text width: the measured text width plus 44 while editing, otherwise 0.
        /// </summary>
        [Outlet]
        NSLayoutConstraint SearchTextWidthConstraint { get; set; }

        #endregion

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (BackgroundView != null)
            {
                BackgroundView.Dispose();
                BackgroundView = null;
            }

            if (ChildContainerView != null)
            {
                ChildContainerView.Dispose();
                ChildContainerView = null;
            }

            if (CooktopManagerButton != null)
            {
                CooktopManagerButton.Dispose();
                CooktopManagerButton = null;
            }

            if (CooktopManagerImageView != null)
            {
                CooktopManagerImageView.Dispose();
                CooktopManagerImageView = null;
            }

            if (HeaderSeparatorHeightContraint != null)
            {
                HeaderSeparatorHeightContraint.Dispose();
                HeaderSeparatorHeightContraint = null;
            }

            if (LogoImageView != null)
            {
                LogoImageView.Dispose();
                LogoImageView = null;
            }

            if (MenuButton != null)
            {
                MenuButton.Dispose();
                MenuButton = null;
            }

            if (MenuContainerView != null)
            {
                MenuContainerView.Dispose();
                MenuContainerView = null;
            }

            if (MenuImageView != null)
            {
                MenuImageView.Dispose();
                MenuImageView = null;
            }

            if (MenuLeftConstraint != null)
            {
                MenuLeftConstraint.Dispose();
                MenuLeftConstraint = null;
            }

            if (NetworkActivityIndicator != null)
            {
                NetworkActivityIndicator.Dispose();
                NetworkActivityIndicator = null;
            }

            if (NetworkActivityRightConstraint != null)
            {
                NetworkActivityRightConstraint.Dispose();
                NetworkActivityRightConstraint = null;
            }

            if (SearchBarHeightConstraint != null)
            {
                SearchBarHeightConstraint.Dispose();
                SearchBarHeightConstraint = null;
            }

            if (SearchContainer != null)
            {
                SearchContainer.Dispose();
                SearchContainer = null;
            }

            if (SearchImageView != null)
            {
                SearchImageView.Dispose();
                SearchImageView = null;
            }

            if (SearchTextField != null)
            {
                SearchTextField.Dispose();
                SearchTextField = null;
            }

            // The search width constraint is released last; nothing in this controller should read
            // an outlet after this method returns.
            if (SearchTextWidthConstraint != null)
            {
                SearchTextWidthConstraint.Dispose();
                SearchTextWidthConstraint = null;
            }
        }
    }
}
