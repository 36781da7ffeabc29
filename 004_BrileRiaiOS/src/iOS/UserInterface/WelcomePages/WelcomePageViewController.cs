/*
 * Shows one welcome page: a large content button and a title, both filled from the assigned
 * WelcomePage. Tapping the button confirms the page through the shared WelcomePagesVM. The
 * embedded cook-settings child reports its choice back through SelectedAction. Language and dialog
 * messages re-render the page. Their subscriptions are made on each appearance and removed in
 * Dispose. ReloadSettings needs WelcomePage to be set first.
 */
using System;
using Foundation;
using I18N;
using BrileRia.Core.LanguageManagement;
using BrileRia.iOS.UserInterface.CookSettings;
using BrileRia.iOS.Utils;
using BrileRia.Messages;
using BrileRia.Utils;
using BrileRia.ViewModel.CookSetting;
using BrileRia.ViewModel.WelcomePagesVM;
using UIKit;

namespace BrileRia.iOS.UserInterface.WelcomePages
{
    [Register("WelcomePageViewController")]
    public class WelcomePageViewController : UIViewController
    {
        public WelcomePage WelcomePage { set; private get; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // https://stackoverflow.com/questions/34561476/centering-image-into-uibutton-using-storyboard-mac-only-option
            // because of this we need to configure the image in code
            ContentButton.SetImage(null, UIControlState.Normal);

            View.BackgroundColor = UIColor.Clear;

            // Layout
            ContentButton.LayoutIfNeeded();
            // LayoutIfNeeded makes the frame height real before it is read. The height constraint
            // is then pinned to that height, and the upper distance is set to minus half of it.
            // For example, a 120-point button gives a height of 120 and a distance of -60.
            var height = ContentButton.Frame.Height;
            ContentButtonHeight.Constant = height;
            ContentButtonUpperDistance.Constant = -(height / 2.0f);

            ContentButton.TouchUpInside += ContentButtonTouchUpInside;

            // Without a page only the layout is done. The parent can assign WelcomePage later and
            // then call ReloadSettings.
            if (WelcomePage != null)
            {
                ReloadSettings();
            }
        }

        public override void PrepareForSegue(UIStoryboardSegue segue, Foundation.NSObject sender)
        {
            if (segue.Identifier == "Container_CookSetting")
            {
                // The settings child calls SelectedAction with the chosen index.
                if (segue.DestinationViewController is CookSettingsViewController settingsVC)
                    settingsVC.CookSettingDelegate = SelectedAction;
            }
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);    

            // These subscriptions are made on every appearance, and Dispose removes both of them.
            MessagingCenter.Subscribe<RestClientMessage.Language>(this, "UpdateLanguage", (obj) =>
                ReloadSettings());
            MessagingCenter.Subscribe<DialogMessage.I18NLanguageReloadMessage>(this, "UpdateDialog", (obj) =>
                ReloadSettings());
        }

        protected override void Dispose(bool disposing)
        {
            MessagingCenter.Unsubscribe<RestClientMessage.Language>(this, "UpdateLanguage");
            MessagingCenter.Unsubscribe<DialogMessage.I18NLanguageReloadMessage>(this, "UpdateDialog");
            base.Dispose(disposing);
        }

        public void ReloadSettings()
        {
            ContentButton.SetImage(WelcomePage.LoadContentImage(), UIControlState.Normal);
            // Gray300 is the fallback color handed to the page's background lookup.
            ContentButton.BackgroundColor = WelcomePage.LoadContentButtonBackgroundColor(Color.Gray300).ToUIColor();


            // The initial-load page uses a fixed font and a localized title and keeps the label's
            // current color. Every other page takes its text and color from the page model.
            if (WelcomePage.IsInitialLoadPage)
            {
                TitleLabel.Font = UIFont.FromName("LorriTor-Book", 26.0f);
                TitleLabel.Text = Localization.Get("CACHEPOT_SELECTION_TITLE");
            }
            else
            {
                TitleLabel.Text = WelcomePage.TitleLabelText;
                TitleLabel.TextColor = WelcomePage.TitleLabelTextColor.ToUIColor();
            }

        }


        // Callback for the selected cook setting
        private void SelectedAction (int index)
        {
            // Indices 1 and 2 go to the round-hob model shifted down by one, so 1 becomes 0 and 2
            // becomes 1. Any other index, including 0 and 3, goes unchanged to the rectangular-hob
            // model together with false.
            if (index == 1)
            {
                (ViewModelLocator.SharedInstance.WelcomePagesVM.CookSettingViewModel as RoundHobViewModel).UpdateSelectedIndentIndex(index-1);
            } 
            else if (index == 2)
            {
                (ViewModelLocator.SharedInstance.WelcomePagesVM.CookSettingViewModel as RoundHobViewModel).UpdateSelectedIndentIndex(index-1);
            }
            else
            {
                (ViewModelLocator.SharedInstance.WelcomePagesVM.CookSettingViewModel as RectangularHobViewModel).UpdateSelectedIndentIndex(index, false);
            }
        }

        private void ContentButtonTouchUpInside(object sender, EventArgs e)
        {
            // The restarted flag is cleared before the view model confirms the page.
            ViewModelLocator.SharedInstance.StorageHelper.SetIsRestarted(false);
            ViewModelLocator.SharedInstance.WelcomePagesVM.SelectedPageConfirmed();
        }

        [Outlet]
        private UIButton ContentButton { get; set; }

        [Outlet]
        private NSLayoutConstraint ContentButtonHeight { get; set; }

        [Outlet]
        private NSLayoutConstraint ContentButtonUpperDistance { get; set; }

        [Outlet]
        private UIView SettingsContainer { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (ContentButton != null)
            {
                ContentButton.Dispose();
                ContentButton = null;
            }

            if (ContentButtonHeight != null)
            {
                ContentButtonHeight.Dispose();
                ContentButtonHeight = null;
            }

            if (ContentButtonUpperDistance != null)
            {
                ContentButtonUpperDistance.Dispose();
                ContentButtonUpperDistance = null;
            }

            if (SettingsContainer != null)
            {
                SettingsContainer.Dispose();
                SettingsContainer = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
