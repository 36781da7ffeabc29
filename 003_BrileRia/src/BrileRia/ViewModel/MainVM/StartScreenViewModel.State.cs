using System;
using BrileRia.Messages;
using BrileRia.ViewModel.RecipeFilterVM;

namespace BrileRia.ViewModel.MainVM
{
    public partial class StartScreenViewModel
    {
        /// <summary>
        /// The page the search text was entered on.
        /// </summary>
        private string _currentSearchSource;

        public event EventHandler<RecipeFilter.SelectedSearchEventArgs> OnSearchTextChanged;

        public event EventHandler<BoolEventArgs> OnNetworkActivityChanged;

        public event EventHandler<BoolEventArgs> OnScrollToTopVisibilityChanged;

        public event EventHandler<BoolEventArgs> OnCooktopManagerButtonActiveChanged;

        public event EventHandler<BoolEventArgs> OnCooktopManagerButtonVisibilityChanged;

        public event EventHandler<CookControllerWarningMessageEventArgs> OnCookControllerToggleSoundActive;

        /// <summary>
        /// Switches the start screen to the given state, keeping the one it leaves.
        /// </summary>
        private void PressedStartScreen(StartScreenState state)
        {
            FormerStartScreenState = _currentStartScreenState;
            CurrentStartScreenState = state;
        }

        /// <summary>
        /// Shows the start screen: opens the main page unless it is on top, back at its start (the recipe and
        /// base recipe cells) when <paramref name="atStart"/> is set.
        /// </summary>
        public void Show(bool atStart)
        {
            if (atStart)
                PressedStartScreen(StartScreenState.Start);
            if (_navigationService.CurrentPageId != ViewModelLocator.MainPageKey)
                _navigationService.NavigateTo(ViewModelLocator.MainPageKey);
        }
    }
}
