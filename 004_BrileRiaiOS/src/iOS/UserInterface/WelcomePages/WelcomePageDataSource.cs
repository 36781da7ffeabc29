/*
 * Page view controller data source for the welcome pages, holding a getter-only view model
 * property.
 */
using BrileRia.ViewModel.WelcomePagesVM;
using UIKit;

namespace BrileRia.iOS.UserInterface.WelcomePages
{
    public class WelcomePageDataSource : UIPageViewControllerDataSource
    {
        private WelcomePagesViewModel _viewModel
        {
            get;
        }

        public WelcomePageDataSource()
        {

        }
    }
}
