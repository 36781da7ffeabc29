using System;
using System.Collections.ObjectModel;
using System.Diagnostics;

using BrileRia.Analytics;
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

        public I18nString Text { get => _title; set => _title = value; }

        public Uri ImageUrl { set => _source = value; }

        public WelcomePage.Page PageKind { get => _kind; set => _kind = value; }

        public I18nString Help { set => _help = value; }

        public I18nString LeftButtonTitle { set => _leftButtonTitle = value; }

        public I18nString RightButtonTitle { set => _rightButtonTitle = value; }

        public ObservableCollection<SettingKindDict> Settings { get => _settings; set => _settings = value; }

        public I18nString ContentButtonTitle { set => _contentButtonTitle = value; }

        public Action ContentButtonAction { set => _contentButtonAction = value; }

        public bool HasHelp
        {
            get
            {
                return !String.IsNullOrEmpty((string)_help);
            }
        }

        public WelcomePageType PageType { get; set; }

        public PageProvider.ActiveState Active { get; set; }

        /// <summary>
        /// The languages the page offers: language key and its name.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, I18nString> LanguageStrings { get; set; } = new System.Collections.Generic.Dictionary<string, I18nString>();

        public System.Collections.Generic.Dictionary<string, string> Languages { get; set; }

        public bool HasLanguageStrings => LanguageStrings.Count > 0;

        public string AltitudeString { get; set; }

        public string HeatString { get; set; }

        public string PowerString { get; set; }

        public bool HasLastButton { get; set; }

        public string PreviousPageString { get; set; }

        public string NextPageString { get; set; }
    }

    public class WelcomePagesBuilder
    {
        private readonly IRestService _restService;

        private readonly I18nString _back;
        private readonly I18nString _next;

        public WelcomePagesBuilder(IRestService restService)
        {
            _restService = restService;
            _back = I18nString.GetInstance().Get("Global_Back_Label", "Back");
            _next = I18nString.GetInstance().Get("Global_Next_Label", "Next");
        }

        private async System.Threading.Tasks.Task OnShowBluetooth(bool debounce)
        {
            void openPage()
            {
            }

#if OTHER_APP_DIALOGS // the Bluetooth dialog of another app's hob mediator and dialog manager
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
#endif

            openPage();
        }
    }
}
