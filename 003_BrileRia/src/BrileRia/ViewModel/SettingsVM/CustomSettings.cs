using System.Collections.ObjectModel;

using BrileRia.I18n;
using BrileRia.Storage;

using Newtonsoft.Json;

namespace BrileRia.ViewModel.SettingsVM { public class CustomSettings : MainSettings, ISettings {
        #region Private Properties

        private ObservableCollection<SettingKindDict> _settings;

        #endregion

        #region SettingDelegate
        public ObservableCollection<SettingKindDict> AllSettings => _settings;

        public ObservableCollection<SettingKindDict> DefindedCustomSettings
        {
            set
            {
                _settings = value;

                if (value != null)
                {
#if OTHER_APP_SETTINGS // another app's settings provider and its return row
                    _settings.Insert(0, SettingProvider.Retun);
#endif
                }
            }
        }

        #endregion
    }
}
