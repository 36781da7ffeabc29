/*
 * Pairs a page key with its view model, which stays null when none is passed.
 */
using BrileRia.ViewModel;

namespace BrileRia.Services
{
    public class ViewStackEntry
    {
        public string PageKey;
        public BaseViewModel ViewModel;

        public ViewStackEntry(string pageKey, BaseViewModel viewModel = null)
        {
            PageKey = pageKey;
            ViewModel = viewModel;
        }
    }
}
