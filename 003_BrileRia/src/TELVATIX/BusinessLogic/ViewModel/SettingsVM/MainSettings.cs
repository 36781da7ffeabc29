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
            new ObservableCollection<SettingKindDict>(ComfortControl.Settings.MainSettings.GetCopy());

        public void OnSettingClicked(SettingKindDict setting)
        {
            var keys = setting.Setting.ContentData.Keys.ToArray();

            switch (setting.Setting.SubPageType)
            {
                case SettingType.Toggle:
                    setting.Setting.ContentData[keys[setting.IsOn ? 1 : 0]] =
                        I18nString.GetInstance().Get(setting.IsOn ? "Global_On_Label" : "Global_Off_Label");

                    Device.Settings.Instance.Notificationsound = setting.IsOn ? ActivationMode.On : ActivationMode.Off;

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
                            Cultur.Set(SettingsProvider.LangaugeString(keys[setting.Index]));

                            _updateUI -= _updateUI;
                            _updateUI =  () =>
                                         {
                                             AllSettings.Clear();

                                             foreach (var set in ComfortControl.Settings.MainSettings.GetCopy())
                                             {
                                                 AllSettings.Add(set);
                                             }
                                         };
                            break;

                        case "NotificationSound":
                            var index = setting.Index;
                            Device.Settings.Instance.NotificationSound = (NotificationSoundType)index;

                            // Beep for preview
                            if (setting.Setting.Setting.Index != index)
                            {
                                Beeper.GetInstance().Buzz();
                            }

                            break;
                    }

                    break;
                case SettingType.Slider:
                    Beeper.GetInstance().Buzz();

                    int value = setting.Setting.Value;
                    Device.Settings.Instance.BeepVolume = (byte)((value / 100.0) * 80);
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

                                     var volleNotification = AllSettings.First(dict => dict.SettingIndex == "VolumeNotification");
                                     volleNotification.Setting.ContentData[""]      = Device.Settings.Instance.BeepVolume + "%";
                                     volleNotification.Setting.Setting.Percent      = Device.Settings.Instance.BeepVolume;
                                     volleNotification.SliderValue                  = Device.Settings.Instance.BeepVolume;
                                     volleNotification.Setting.Setting.StepSizePercent = 80;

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
