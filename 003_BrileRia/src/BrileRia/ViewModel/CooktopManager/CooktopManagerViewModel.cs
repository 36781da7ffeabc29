namespace BrileRia.ViewModel.CooktopManagerVM
{
    using System;
    using BrileRia.Core.Cooktop;
    using BrileRia.I18n;
    using BrileRia.Services;
    using BrileRia.ViewModel.MainVM;

    public class CooktopManagerViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IRestService _restService;

        private IPresenter _cooktopPresenter;

        public BaseCooktop Cooktop { get => _cooktopPresenter.Cooktop; }

        public override string PageKey => "CooktopManagerVM";
        public I18nString Title => FrameworkConstants.CooktopManagerTitle;
        public Uri BackgroundBigImageUrl => FrameworkConstants.CooktopManagerBackgroundBigImageUrl;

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
        }

        private void HandleCooktopPresenterZoneClicked(object sender, Zone zone)
        {
            // Update through the UI thread, since the event is fired from a background thread.
            _navigationService.CurrentPage.Dispatcher.DispatchOnMainThread(() => Cooktop.UpdateLedState());
        }

        private void CleanUpHandlers()
        {
            if (this._cooktopPresenter != null)
                this._cooktopPresenter.ZoneClicked -= HandleCooktopPresenterZoneClicked;
        }
    }
}
