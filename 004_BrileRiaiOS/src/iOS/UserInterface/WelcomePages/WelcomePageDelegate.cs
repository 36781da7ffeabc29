/*
 * Keeps a page control's dot indicator in step with the page a UIPageViewController shows. After a
 * completed swipe, the delegate reads the visible page's view model and the CurrentVisiblePage
 * setter animates the control to that page.
 */
using System.Linq;
using BrileRia.ViewModel.WelcomePagesVM;
using UIKit;

namespace BrileRia.iOS.UserInterface.WelcomePages
{
    public class WelcomePageDelegate : UIPageViewControllerDelegate
    {
        private UIPageControl _control;
        private WelcomePage _currentVisiblePage;

        public WelcomePage CurrentVisiblePage
        {
            set
            {
                // The page value is cast to int to give the dot index, animated over half a second
                // with no delay.
                UIView.Animate(
                    0.5,
                    0,
                    UIViewAnimationOptions.CurveEaseOut,
                    () => { _control.CurrentPage = (int)value; },
                    () => { }
                );
                
                _currentVisiblePage = value;
            }
        }

        private WelcomePagesViewModel _viewModel
        {
            get;
        }

        public WelcomePageDelegate(UIPageControl control)
        {
            _control = control;
            _viewModel = ViewModelLocator.SharedInstance.WelcomePagesVM;
        }

        public override void WillTransition(UIPageViewController pageViewController, UIViewController[] pendingViewControllers)
        {
        }

        public override void DidFinishAnimating(UIPageViewController pageViewController, bool finished, UIViewController[] previousViewControllers, bool completed)
        {
            lock (_viewModel.PageIndexLock)
            {
                // A swipe abandoned midway reports completed as false, so the indicator stays on
                // the old page.
                if (completed)
                {
                    // Cast throws if a visible controller is not a WelcomePageView, and only the
                    // first one is used.
                    CurrentVisiblePage = pageViewController.ViewControllers
                        .Cast<WelcomePageView>()
                        .Select(previousViewController => previousViewController.ViewModel)
                        .First();
                }
            }
        }
    }
}
