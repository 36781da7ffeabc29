/*
 * Connects a cooktop dialog to a presenter once the drawing view loads: a zone click hides the
 * dialog, and each zone state change calls the dialog's ViewUpdate.
 */
namespace BrileRia.ViewModel.CooktopManagerVM
{
    using BrileRia.Core.Cooktop;
    using BrileRia.I18n;
    using BrileRia.ViewModel.MainVM;
    using BrileRia.Views.Dialogs;

    public class CooktopDialogViewModel : BaseViewModel
    {
        private IPresenter _cooktopPresenter;
        private ICooktopDialog _dialog;

        public BaseCooktop Cooktop
        {
            // Throws NullReferenceException until OnCooktopDrawingViewLoaded has set the
            // presenter.
            get => _cooktopPresenter.Cooktop;
        }

        /// <summary>
        /// Removes the handlers that OnCooktopDrawingViewLoaded added; if that method has not run
        /// yet, the presenter is null and nothing happens.
        /// </summary>
        public override void Cleanup()
        {
            // unregister from events:
            if (_cooktopPresenter != null)
            {
                _cooktopPresenter.ZoneClicked -= CooktopPresenterZoneClicked;
                foreach (var zone in _cooktopPresenter.Cooktop.Zones)
                {
                    zone.StateChanged -= _dialog.ViewUpdate;
                }
            }
        }

        /// <summary>
        /// Sets both fields together, so that Cleanup can later read _dialog for every zone.
        /// </summary>
        public void OnCooktopDrawingViewLoaded(IPresenter cooktopPresenter, ICooktopDialog dialog)
        {
            this._cooktopPresenter = cooktopPresenter;
            this._dialog = dialog;

            _cooktopPresenter.ZoneClicked += CooktopPresenterZoneClicked;
            foreach (var zone in _cooktopPresenter.Cooktop.Zones)
            {
                zone.StateChanged += _dialog.ViewUpdate;
            }
        }

        private void CooktopPresenterZoneClicked(object sender, Zone clickedZone)
        {
            _dialog?.HideDialog(clickedZone);
        }
    }
}
