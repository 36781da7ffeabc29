/*
 * Chooses the first screen once this controller is on screen. The onboarding state from
 * InitialLoadManager decides whether the shared InitialLoadVM opens the welcome pages or the main
 * screen, and neither path changes any state here.
 */
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using BrileRia.Core.Onboarding;
using BrileRia.iOS.UserInterface.WelcomePages;
using BrileRia.ServiceContracts.Interfaces;
using BrileRia.ViewModel.InitialLoadVM;
using UIKit;

namespace BrileRia.iOS.UserInterface.InitialLoad
{
    [Register("InitialLoadViewController")]
    public class InitialLoadViewController : UIViewController
    {
        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

            // This runs on every appearance, not only the first. WELCOME_PAGES is the only state
            // that opens the welcome flow, and any other state goes to the main screen.
            switch (InitialLoadManager.CurrentInitialLoadState())
            {
                case  InitialLoadState.WELCOME_PAGES:
                    LoadWelcomePages();
                    break;
                default:
                    LoadMain();
                    break;
            }
        }

        private void LoadMain()
        {
            ViewModelLocator.SharedInstance.InitialLoadVM.LoadMain();
        }

        private void LoadWelcomePages()
        {
            ViewModelLocator.SharedInstance.InitialLoadVM.LoadWelcomePages();
        }

        private void ReleaseDesignerOutlets()
        {

        }
    }
}
