/*
 * Lets the user pick one cooktop zone for an assistant. OnCooktopDrawingViewLoaded stores the
 * presenter and assistant, refreshes the LEDs and subscribes to zone clicks. The first click links
 * the assistant and zone both ways, marks the zone to cook and unsubscribes, and Cleanup
 * unsubscribes if the page goes away first.
 */
namespace BrileRia.ViewModel.CooktopManagerVM
{
    using BrileRia.Core.Cooktop;
    using BrileRia.I18n;
    using BrileRia.ViewModel.MainVM;
    using BrileRia.Core.CookAssistant.Assistants;

    public class CooktopSelectorViewModel : BaseViewModel
    {
        public override I18nString PageTitle => I18nString.GetInstance().Get("CooktopSelectorPageTitle", "Choose a zone");

        private IPresenter _cooktopPresenter;
        private bool _selected;
        private Assistant _assistant;
        private readonly StartScreenViewModel _startScreenViewModel;

        /// <summary>
        /// Throws a NullReferenceException until OnCooktopDrawingViewLoaded has set the presenter.
        /// </summary>
        public BaseCooktop Cooktop { get => _cooktopPresenter.Cooktop; }

        public CooktopSelectorViewModel()
        {
        }

        public override void Cleanup()
        {
            if (_cooktopPresenter != null)
                _cooktopPresenter.ZoneClicked -= CooktopPresenterZoneClicked;
        }

        public void OnCooktopDrawingViewLoaded(IPresenter cooktopPresenter, Assistant assistant)
        {
            _cooktopPresenter = cooktopPresenter;
            _assistant = assistant;
            _selected = false;
            // initial update of cooktop state
            Cooktop.UpdateLedState();
            _cooktopPresenter.ZoneClicked += CooktopPresenterZoneClicked;
        }

        private void CooktopPresenterZoneClicked(object sender, Zone clickedZone)
        {
            // The flag drops clicks that arrive after the first, so a zone is chosen once per
            // load; loading again resets it.
            if (_selected) return; // Because we disconnect only asynchronously!
            _selected = true;
            _cooktopPresenter.ZoneClicked -= CooktopPresenterZoneClicked;
            _assistant.SelectedZone = clickedZone;
            _assistant.CooktopControl?.OnDidSelectZone(clickedZone);
            clickedZone.Assistant = _assistant;
            clickedZone.State = Zone.ZoneState.SelectedToCook;
            Cooktop.UpdateLedState();
        }
    }
}
