/*
 * Carries both ends of one navigation step: the page being left and the page being opened. Each
 * page has its key, an optional parameter object and its view model, and all of these can be
 * changed after construction.
 */
using BrileRia.ViewModel;

namespace BrileRia.Services
{
    public class NavigationEventArgs
    {
        private Page _previousPage;
        private Page _upcomingPage;
        public Page PreviousPage { get; set; }
        public Page UpcomingPage { get; set; }

        public NavigationEventArgs(Page previous, Page upcoming)
        {
            PreviousPage = previous;
            UpcomingPage = upcoming;
        }

        public class Page
        {
            private string _pageKey;
            private object _parameter;
            private BaseViewModel _viewModel;
            public string PageKey { get; set; }
            public object Parameter { get; set; }
            public BaseViewModel ViewModel { get; set; }
        }
    }
}
