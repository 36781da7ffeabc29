#region Using

using System;
using System.Collections.ObjectModel;
using System.Linq;

using BrileRia.I18n;
using BrileRia.Storage;

using Newtonsoft.Json;

#endregion

namespace BrileRia.ViewModel.SettingsVM { public class MainSettings : ISettings {
        private Action _updateUI;

        #region SettingDelegate

        public ObservableCollection<SettingKindDict> AllSettings { get; } =
            new ObservableCollection<SettingKindDict>(Repository.Instance.Settings);

        public void OnSettingClicked(SettingKindDict setting)
        {
            var keys = setting.Setting.ContentData.Keys.ToArray();

            switch (setting.Setting.SubPageType)
            {
                case SettingType.Toggle:
                    setting.Setting.ContentData[keys[setting.IsOn ? 1 : 0]] =
                        I18nString.GetInstance().Get(setting.IsOn ? "Global_On_Label" : "Global_Off_Label");

#if OTHER_APP_SETTINGS // another app's device settings, beeper and culture
                    Device.Settings.Instance.Notificationsound = setting.IsOn ? ActivationMode.On : ActivationMode.Off;
#endif

                    break;
                case SettingType.List:
                    setting.CollectionSelected       = setting.Index;
                    setting.Setting.SubPageType      = SettingType.List;
                    setting.Setting.ContentData[""]  = I18nString.GetInstance().Get(keys[setting.Index]);
                    setting.Setting.SettingValueIndex = setting.Index;

                    // Updates Language with new value
                    switch (setting.Setting.SettingIndex)
                    {
                        case "Language":
#if OTHER_APP_SETTINGS
                            Cultur.Set(SettingsProvider.LangaugeString(keys[setting.Index]));
#endif

                            Action refillSettings = () =>
                                         {
                                             AllSettings.Clear();

                                             foreach (var set in Repository.Instance.Settings)
                                             {
                                                 AllSettings.Add(set);
                                             }
                                         };
                            refillSettings();
                            break;

                        case "NotificationSound":
#if OTHER_APP_SETTINGS
                            var index = setting.Index;
                            Device.Settings.Instance.NotificationSound = (NotificationSoundType)index;

                            // Beep for preview
                            if (setting.Setting.Setting.Index != index)
                            {
                                Beeper.GetInstance().Buzz();
                            }
#endif

                            break;
                    }

                    break;
                case SettingType.Slider:
#if OTHER_APP_SETTINGS
                    Beeper.GetInstance().Buzz();
#endif

                    int value = setting.Setting.Value;
#if OTHER_APP_SETTINGS
                    Device.Settings.Instance.BeepVolume = (byte)((value / 100.0) * 80);
#endif
                    setting.Setting.ContentData[""]     = value + "%";

                    break;
            }

            _updateUI?.Invoke();
        }

        public Action UpdateUI
        {
            set
            {
                _updateUI = value;

                if (_updateUI != null)
                {
                    _updateUI += () =>
                                 {
                                     var langs = AllSettings.First(dict => dict.SettingIndex == "Language");
                                     langs.Setting.ContentData[""] =
                                         I18nString.GetInstance().Get(langs.Setting.ContentData.Keys
                                                                           .ToArray()[langs.CollectionSelected]);

                                     var sound = AllSettings.First(dict => dict.SettingIndex == "InterfaceSound");
                                     sound.Setting.ContentData[""] = I18nString.GetInstance().Get(
                                                                                                  sound.IsOn
                                                                                                      ? "Global_On_Label"
                                                                                                      : "Global_Off_Label");

                                     var notificationSound =
                                         AllSettings.First(dict => dict.SettingIndex == "NotificationSound");

                                     notificationSound.Setting.ContentData[""] =
                                         notificationSound.Setting.ContentData
                                                          .ElementAt(notificationSound.Index).Value;

#if OTHER_APP_SETTINGS
                                     var volleNotification = AllSettings.First(dict => dict.SettingIndex == "VolumeNotification");
                                     volleNotification.Setting.ContentData[""]      = Device.Settings.Instance.BeepVolume + "%";
                                     volleNotification.Setting.Setting.Percent      = Device.Settings.Instance.BeepVolume;
                                     volleNotification.SliderValue                  = Device.Settings.Instance.BeepVolume;
                                     volleNotification.Setting.Setting.StepSizePercent = 80;
#endif

                                     var alert = AllSettings.First(dict => dict.SettingIndex == "Alert");
                                     alert.Setting.ContentData[""] = I18nString.GetInstance().Get(
                                                                                                  alert.IsOn
                                                                                                      ? "Global_On_Label"
                                                                                                      : "Global_Off_Label");
                                 };
                }
            }
        }

        #endregion
    }
}
