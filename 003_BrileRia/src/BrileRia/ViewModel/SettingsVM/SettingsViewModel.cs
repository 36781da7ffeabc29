using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using BrileRia.I18n;
using BrileRia.Security;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.ViewModel.WelcomePagesVM;
using BrileRia.Views.Dialogs.Controller;

namespace BrileRia.ViewModel.SettingsVM { public class SettingsViewModel : BaseViewModel {
        private readonly INavigationService     _navigationService;
        private readonly IMainThreadDispatcherService _dispatcherService;
        private readonly IRestService           _restService;

        private readonly MainSettings   _mainSettings;
        private readonly PotSettings    _potSettings;
        private readonly CustomSettings _customSettings;

        private   ISettings                _currentSettings;
        private   Action                   _restartWelcomePages;
        private   SettingKindDict          _setting;
        public    SettingScope             UpcomingSettings;
        public enum SettingScope {
            None,
            Main,
            SubSettingsPots,
            SettingValues,
            CustomSettings }

        #region Public Page Properties
        public override string PageKey => PageKeyProvider.Settings;

        public override I18nString PageTitle
        {
            get
            {
                var title = I18nString.GetInstance().Get("Global_Settings_Label");

                return title ?? "Settings";
            }
        }

        public Action RestartWelcomePages
        {
            set => _restartWelcomePages = value;
        }

        #endregion

        #region Local Properties

        public ObservableCollection<SettingKindDict> Settings =>
            _currentSettings?.AllSettings;

        public SettingKindDict SelectedSetting
        {
            set => _setting = value;
        }

        #endregion

        #region Main
        public SettingsViewModel(INavigationService navigationService,
            IMainThreadDispatcherService dispatcherService,
            IRestService restService)
        {
            _navigationService  = navigationService;
            _dispatcherService = dispatcherService;
            _restService        = restService;
            _mainSettings       = new MainSettings();
            _potSettings        = new PotSettings();
            _customSettings     = new CustomSettings();
            SetSettings(SettingScope.Main);

            _navigationService.NavigateToEvent += OnNavigateToHandler;
            _navigationService.NavigateBackToEvent += OnNavigateBackToHandler;
        }

        public override void Cleanup()
        {
            _navigationService.NavigateToEvent -= OnNavigateToHandler;
            _navigationService.NavigateBackToEvent -= OnNavigateBackToHandler;
        }

        #endregion

        #region Settings Delegate
        public void OnSettingClicked(SettingKindDict setting)
        {
            if (setting.Setting.SubPageType.Equals(SettingType.Value))
            {
                SetSettings(SettingScope.SettingValues);

                SelectedSetting = setting;
                _currentSettings.OnSettingClicked(_setting);
            }
            else if (setting.Setting.SettingIndex == "Pots")
            {
                SetSettings(SettingScope.SubSettingsPots);

                // the pots row of the main page opens the pots; a row of the pots is the pot settings' own
                if (_potSettings.AllSettings.Contains(setting))
                    _potSettings.OnSettingClicked(setting);
                else
                    _potSettings.BuildCollection();
            }
            else if (setting.Setting.SubPageType.Equals(SettingType.Content))
            {
                _currentSettings = _mainSettings;

                _mainSettings.OnSettingClicked(setting);

                UpcomingSettings = SettingScope.Main;
            }
            else
            {
                _navigationService.NavigateTo(setting.Setting.SubKey);
            }
        }

        public void OnSettingValueClicked(int index)
        {
            string selectedPath = _setting.Setting.ContentData.Keys.Count > index
                                         ? _setting.Setting.ContentData.Keys.ToArray()[index]
                                         : "";

            switch (_setting.Setting.SettingIndex)
            {
                case "Language":
                    // Sends language code to native app
                    SetNewLanguage(selectedPath);

                    // Goes back to settings page
                    _navigationService.NavigateTo(
                                                 _navigationService.Pages.Any(page => page.PageKey == PageKeyProvider.Setup)
                                                     ? PageKeyProvider.Setup
                                                     : PageKeyProvider.Settings);
                    break;

                case "AutomaticDefrostingTable":
                    _setting.Setting.SingleButtonData = selectedPath;

                    // Goes back to settings page
                    _navigationService.NavigateTo(PageKeyProvider.Settings);
                    break;
            }
        }

        public Action AdapterUpate
        {
            set => _potSettings.UpdateUI = value;
        }

        #endregion

        #region Version / Server

        public void OnVersionClicked()
        {
            _navigationService.NavigateTo(PageKeyProvider.ServerDialog);

           var page = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ServerDialogViewModel>();
           page.RestService = _restService;
        }

        public void OnRestartWelcomePagesClicked()
        {
            // Was clicked while welcom page was still active
            if (_navigationService.Pages.Any(page => page.PageKey == PageKeyProvider.WelcomePage))
            {
                return;
            }

            _restartWelcomePages?.Invoke();
        }

        #endregion

        #region Pots

        public void SetCustomSettings(ObservableCollection<SettingKindDict> customSettings)
        {
            _customSettings.DefindedCustomSettings = customSettings;
            SetSettings(SettingScope.CustomSettings);
        }

        #endregion

        #region Handler

        private void OnNavigateToHandler(object sender, NavigationEventArgs e)
        {
            if (e.UpcomingPage.PageKey.Equals(PageKeyProvider.Settings))
            {
                SetSettings(SettingScope.Main);
                RaisePropertyChanged(nameof(Settings));
            }
        }

        private void OnNavigateBackToHandler(object sender, NavigationEventArgs e)
        {
            if (e.UpcomingPage?.PageKey == PageKeyProvider.Settings)
            {
                _setting = null;
                
                SetSettings(SettingScope.Main);
            }
        }

        public void SetNewLanguage(string key, Action updateUI = null)
        {
            PageProvider.RemoveAllLocalisedPagesExeption(
                                                          PageKeyProvider.Setup,
                                                          PageKeyProvider.Settings,
                                                          PageKeyProvider.SubSettings,
                                                          PageKeyProvider.Alarm,
                                                          PageKeyProvider.Timer,
                                                          PageKeyProvider.DialPad);

            Repository.Instance.AppLanguage.Value = key;

#if OTHER_APP_SETTINGS // another app's window service and translations
            new Task(async () =>
            {
                if (!WindowService.WindowExist(WindowService.Main.GetType().Name))
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(300));
                    await WindowService.Show(new DialogController(), false);
                }
            }).Start();

            if (_navigationService.PeekNavigationToKey(PageKeyProvider.WelcomePage))
            {
                switch (key)
                {
                    case "GB":
                        PageProvider.ConnecteHobAction  = Translation.ConnectCooktopPart1ENG;
                        PageProvider.ConnecteHob2Action = Translation.ConnectCooktopPart2ENG;
                        PageProvider.StartButtonAction  = Translation.NeedHelpENG;
                        PageProvider.Cookware2Action    = Translation.Cookware2ENG;
                        break;
                    case "DE":
                        PageProvider.ConnecteHobAction  = Translation.ConnectCooktopPart1DE;
                        PageProvider.ConnecteHob2Action = Translation.ConnectCooktopPart2DE;
                        PageProvider.StartButtonAction  = Translation.NeedHelpDE;
                        PageProvider.Cookware2Action    = Translation.Cookware2DE;
                        break;
                    case "FR":
                        PageProvider.ConnecteHobAction  = Translation.ConnectCooktopPart1FR;
                        PageProvider.ConnecteHob2Action = Translation.ConnectCooktopPart2FR;
                        PageProvider.StartButtonAction  = Translation.NeedHelpFR;
                        PageProvider.Cookware2Action    = Translation.Cookware2FR;
                        break;
                    case "FI":
                        PageProvider.ConnecteHobAction  = Translation.ConnectCooktopPart1FI;
                        PageProvider.ConnecteHob2Action = Translation.ConnectCooktopPart2FI;
                        PageProvider.StartButtonAction  = Translation.NeedHelpFI;
                        PageProvider.Cookware2Action    = Translation.Cookware2FI;
                        break;
                    case "NL":
                        PageProvider.ConnecteHobAction  = Translation.ConnectCooktopPart1NL;
                        PageProvider.ConnecteHob2Action = Translation.ConnectCooktopPart2NL;
                        PageProvider.StartButtonAction  = Translation.NeedHelpNL;
                        PageProvider.Cookware2Action    = Translation.Cookware2NL;
                        break;
                    case "SE":
                        PageProvider.ConnecteHobAction  = Translation.ConnectCooktopPart1SE;
                        PageProvider.ConnecteHob2Action = Translation.ConnectCooktopPart2SE;
                        PageProvider.StartButtonAction  = Translation.NeedHelpSE;
                        PageProvider.Cookware2Action    = Translation.Cookware2SE;
                        break;

                }
            }
#endif

            updateUI?.Invoke();

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new BrileRia.Messages.RestClientMessage.Language { Value = key });
        }

        #endregion

        #region Helpers

        private void SetSettings(SettingScope scope)
        {
            switch (scope)
            {
                case SettingScope.Main:
                    _currentSettings = _mainSettings;
                    break;
                case SettingScope.SubSettingsPots:
                    _currentSettings = _potSettings;
                    break;
                case SettingScope.SettingValues:
                    _currentSettings = _mainSettings;
                    break;
                case SettingScope.CustomSettings:
                    _currentSettings = _customSettings;
                    break;
                case SettingScope.None:
                default:
                    return;
            }

            if (scope.Equals(UpcomingSettings))
            {
                return;
            }

            _dispatcherService.Run(() =>
                        {
                            RaisePropertyChanged(nameof(Settings));
                        });
        }

        #endregion
    }
}
