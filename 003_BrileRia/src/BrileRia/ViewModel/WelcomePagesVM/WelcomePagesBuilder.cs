using System;
using System.Collections.ObjectModel;
using System.Diagnostics;

using BrileRia.Analytics;
using BrileRia.Constants;
using BrileRia.Storage;
using BrileRia.Services;
using BrileRia.ViewModel;
using BrileRia.I18n;

namespace BrileRia.ViewModel.WelcomePagesVM
{
    public class WelcomePage
    {
        public enum Page { Welcome, Language, Notification, Analytics, Comfort, Pot, Stove, Altitude, Bluetooth, Finish };

        private Uri _source;
        private WelcomePage.Page _kind;
        private I18nString _contentButtonTitle;
        private I18nString _help;
        private I18nString _title;
        private I18nString _leftButtonTitle;
        private I18nString _rightButtonTitle;
        private ObservableCollection<SettingKindDict> _settings;
        private Action _contentButtonAction;

        public I18nString Text { set => _title = value; }

        public Uri ImageUrl { set => _source = value; }

        public WelcomePage.Page PageKind { set => _kind = value; }

        public I18nString Help { set => _help = value; }

        public I18nString LeftButtonTitle { set => _leftButtonTitle = value; }

        public I18nString RightButtonTitle { set => _rightButtonTitle = value; }

        public ObservableCollection<SettingKindDict> Settings { set => _settings = value; }

        public I18nString ContentButtonTitle { set => _contentButtonTitle = value; }

        public Action ContentButtonAction { set => _contentButtonAction = value; }

        public bool HasHelp
        {
            get
            {
                return !String.IsNullOrEmpty((string)_help);
            }
        }
    }

    public class WelcomePagesBuilder
    {
        private readonly IRestService _restService;

        private readonly I18nString _back;
        private readonly I18nString _next;

        public WelcomePagesBuilder(IRestService restService)
        {
            _restService = restService;
            _back = I18nManager.GetString(DataConstants.MSG_BACK);
            _next = I18nManager.GetString(DataConstants.MSG_NEXT);
        }

        private async System.Threading.Tasks.Task OnShowBluetooth(bool debounce)
        {
            void openPage()
            {
            }

            if ((HobController.HobController.Mediator != null) &&
                (HobController.HobController.Mediator.IsAdapterOn == false))
            {
                DialogManager.SingletonDialog.Activity.RequestDecision(DialogManager.CreateDialog(
                    DialogType.Error,
                    I18nManager.GetString(DataConstants.MSG_BLUETOOTH_OFF),
                    I18nManager.GetString(DataConstants.MSG_BLUETOOTH_SWITCH_ON_OR_CONNECT_STOVE),
                    (DialogOption.OK, I18nManager.GetString(DataConstants.MSG_WEITER), openPage),
                    webOrigin: true, kioskOrigin: true));

                do
                {
                    await System.Threading.Tasks.Task.Delay(500);
                }
                while ((HobController.HobController.Mediator != null) &&
                        (HobController.HobController.Mediator.IsAdapterOn == false));

                DialogManager.SingletonDialog.Activity.HideDialog();
            }

            openPage();
        }
    }
}
