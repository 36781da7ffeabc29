using System.Collections.ObjectModel;
using BrileRia.Storage;

namespace BrileRia.ViewModel.SettingsVM
{
    /// <summary>
    /// A list of settings the settings page shows, and what a click on one of them does.
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// The rows the settings page lists.
        /// </summary>
        ObservableCollection<SettingKindDict> AllSettings { get; }

        /// <summary>
        /// Handles a click on one of the rows of AllSettings.
        /// </summary>
        void OnSettingClicked(SettingKindDict setting);
    }
}
