using BrileRia.Services;
using BrileRia.Views.Controls;

namespace BrileRia.ViewModel.RecipeVM
{
    /// <summary>
    ///     The recipe page's assistant section: the assistant started from the page, its buttons and information.
    /// </summary>
    public partial class RecipeViewModel
    {
        private bool _assistantElegible;
        private bool _assistantInformationModalEnabled;

        /// <summary>
        ///     The buttons of the assistant section.
        /// </summary>
        public ViewButtonSectionController ViewAssistantButtonSectionController { get; } = new ViewButtonSectionController();

        /// <summary>
        ///     Whether the page shows the assistant section.
        /// </summary>
        public bool AssistantElegible
        {
            get => _assistantElegible;
            set => Set(ref _assistantElegible, value);
        }

        /// <summary>
        ///     Whether the page shows the assistant's information.
        /// </summary>
        public bool AssistantInformationModalEnabled
        {
            get => _assistantInformationModalEnabled;
            set => Set(ref _assistantInformationModalEnabled, value);
        }

        /// <summary>
        ///     Whether the use of the assistant's steps was logged for the page.
        /// </summary>
        public bool AnalyticsStepViewLogged { get; set; }

        /// <summary>
        ///     The navigation the page uses.
        /// </summary>
        public INavigationService NavigationService => _navigationService;
    }
}
