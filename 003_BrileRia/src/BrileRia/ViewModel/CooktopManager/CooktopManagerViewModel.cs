namespace BrileRia.ViewModel.CooktopManagerVM
{
    using System;
    using BrileRia.Core.Cooktop;
    using BrileRia.I18n;
    using BrileRia.Services;
    using BrileRia.ViewModel.MainVM;
    using Xamarin.Forms;

    public class CooktopManagerViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IRestService _restService;

        private IPresenter _cooktopPresenter;

        public BaseCooktop Cooktop { get => _cooktopPresenter.Cooktop; }

        public override string PageKey => "CooktopManagerVM";

        public I18nString Title => I18nString.GetInstance().Get("CooktopManagerTitle", "Cooktop");
#if FRAMEWORK_CONSTANTS // the other app's images
        public Uri BackgroundBigImageUrl => FrameworkConstants.CooktopManagerBackgroundBigImageUrl;
#endif

        public CooktopManagerViewModel(INavigationService navigation, IRestService restService)
        {
            _navigationService = navigation;
            _restService = restService;
        }

        public override void Cleanup()
        {
            CleanUpHandlers();
        }

        public void OnCooktopDrawingViewLoaded(IPresenter cooktopPresenter)
        {
            this._cooktopPresenter = cooktopPresenter;
            _cooktopPresenter.ZoneClicked += HandleCooktopPresenterZoneClicked;
            // Initial synchronization
            Cooktop.UpdateLedState();
        }

        // Called by table:
        public void OnTableEntrySelected(Zone zone)
        {
            if (zone.Assistant != null)
            {
                _navigationService.NavigateTo(ViewModelLocator.CookAssistantPageKey, CookAssistantVM.CookAssistantViewModel.Create(zone.Assistant));
            }
        }

        private void HandleCooktopPresenterZoneClicked(object sender, Zone zone)
        {
            // Update through the UI thread, since the event is fired from a background thread.
            DependencyService.Get<IMainThreadDispatcherService>().BeginInvokeOnMainThread(() => Cooktop.UpdateLedState());
            DependencyService.Get<IMainThreadDispatcherService>().BeginInvokeOnMainThread(() => OnTableEntrySelected(zone));
        }

        private void CleanUpHandlers()
        {
            if (this._cooktopPresenter != null)
                this._cooktopPresenter.ZoneClicked -= HandleCooktopPresenterZoneClicked;
        }
    }
}
