/*
 * Settings table source that passes each tapped row's index to the action supplied at
 * construction. If the signature product sync has succeeded, it then resets the global
 * SetCookwares value to an empty string before deselecting the row with animation.
 */
using System;
using System.Collections.ObjectModel;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using BrileRia.Storage;
using UIKit;
using static BrileRia.Services.GlobalSettings;

namespace BrileRia.iOS.UserInterface.Settings
{
    public class SettingsTableViewSource : UITableViewSource
    {
        public const string ReuseId = "SettingsTableViewCell";
        public ObservableCollection<SettingKindDict> Settings;
        private readonly Action<int> _selectedAction;

        private void SetSeparatorVisibility(UITableView tableView, SettingsTableViewCell settingsTableViewCell,
            bool visible)
        {
            // When a cell's separator line is hidden, the table-wide separator colour is set to
            // that line's background, which affects every row of the table, not just this cell.
            if (!visible)
            {
                tableView.SeparatorColor = settingsTableViewCell.SeparatorLine.BackgroundColor;
            }

            settingsTableViewCell.SeparatorLine.Hidden = !visible;
        }
        
        public SettingsTableViewSource(ObservableCollection<SettingKindDict> settings, Action<int> selected)
        {
            Settings = settings;
            _selectedAction = selected;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            _selectedAction(indexPath.Row);
            if(States.SignaturProductSync == SignatureState.Success) SetCookwares = String.Empty;
            tableView.DeselectRow(indexPath, true);
        }
    }
}
