/*
 * Keeps the settings rows for the user's pots: a web shop row, one row per stored pot and a row
 * that adds a pot. The pot rows are rebuilt from the pot store after every add or delete. A click
 * on a pot row or the add row awaits PotDetails off the main thread, then applies the result on
 * the main thread through the dispatcher. The UI refresh delegate is invoked after each change.
 * New pots are only added while fewer than twenty are stored.
 */
#region Using

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using BrileRia.I18n;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using BrileRia.Utils;
using BrileRia.ViewModel.WelcomePagesVM.ContentView;

using Newtonsoft.Json;

using Xamarin.Forms;

#endregion

namespace BrileRia.ViewModel.SettingsVM
{
public partial class PotSettings : ISettings {
    /// <summary>
    /// Limits adding to fewer than 20 stored pots, and is also the insert position at which
    /// BuildCollection starts dropping the last row.
    /// </summary>
    private const              int     MaximumPots        = 20;
    private readonly           Pots    _pots;

    private readonly EnhancedObservableCollection<SettingKindDict> _settingsCollection;

    private readonly SettingKindDict AddPotRow;
    private readonly SettingKindDict PotWebShopRow;

    private Action _updateUI;

    #region SettingDelegate

    public ObservableCollection<SettingKindDict> AllSettings => _settingsCollection;

    public Action UpdateUI
    {
        set => _updateUI = value;
    }

    /// <summary>
    /// A web shop row only refreshes the UI. A row without a SubKey asks PotDetails for a new pot.
    /// A row whose SubKey finds a stored pot runs PotActions and then PotDetails for that pot.
    /// </summary>
    public void OnSettingClicked(SettingKindDict setting)
    {
        if (setting == PotWebShopRow)
        {
            _updateUI?.Invoke();
            return;
        }

        // Runs on the main thread once PotDetails has finished, so the collection and row changes
        // happen on the thread the UI reads them from.
        void HandleAddOrEdit(Pot pot)
        {
            if (setting == AddPotRow)
            {
                if (Pots.All().Count < MaximumPots)
                {
                    _pots.AddPot(pot);
                    BuildCollection();
                    // After the rebuild, the row now at the add row's old position gets that
                    // position as its selection.
                    AllSettings[setting.Index].CollectionSelected = setting.Index;
                }
            }
            else if (pot != null)
            {
                var i            = setting.Index;
                var keys         = setting.Setting.ContentData.Keys.ToArray();
                // A negative index falls back to the first key; otherwise the key at the row's own
                // index is replaced. For example, index 2 removes keys[2] and adds the pot's
                // current name with an empty value.
                var selectedPath = i - 1 < 0 ? keys[0] : keys[i];

                setting.Setting.ContentData.Remove(selectedPath);
                setting.Setting.ContentData.Add(pot.GetName(), "");
            }

            _updateUI?.Invoke();
        }

        if (setting.Setting.SubKey == null)
        {
            Task.Run(async () =>
            {
                var pot = await PotDetails(null);
                DependencyService.Get<IMainThreadDispatcherService>().BeginInvokeOnMainThread(() => HandleAddOrEdit(pot));
            });
        }
        else
        {
            var pot = _pots.PotWith(setting.Setting.SubKey);

            if (pot != null)
            {
                PotActions(pot);
                Task.Run(async () =>
                {
                    var newPot = await PotDetails(pot);
                    DependencyService.Get<IMainThreadDispatcherService>().BeginInvokeOnMainThread(() => HandleAddOrEdit(newPot));
                });
            }
            else
            {
                // The SubKey names a pot that is no longer stored, so the row is emptied and its
                // SubKey cleared; a later click then takes the new-pot path.
                setting.Setting.ContentData = new EnhancedObservableDictionary<string, I18nString>();
                setting.Setting.SubKey      = null;
            }
        }
    }

    public void DeletePot(Pot pot)
    {
        _pots.DeletePot(pot);
        BuildCollection();
        _updateUI?.Invoke();
    }

    #endregion

    #region Local Methods

    /// <summary>
    /// Each pot row is a clone of the current last row and is inserted just before it, so the add
    /// row stays last: [web, add] becomes [web, P1, add], then [web, P1, P2, add]. When the insert
    /// position reaches 20, the last row is removed first. With 20 pots, the twentieth replaces the
    /// add row, leaving the web shop row plus 20 pot rows.
    /// </summary>
    public void BuildCollection()
    {
        // One row per pot: the rows of the pots are built anew between the web shop row and the row that adds a pot
        _settingsCollection.Clear();
        _settingsCollection.Add(PotWebShopRow);
        _settingsCollection.Add(AddPotRow);

        foreach (var pot in Pots.All())
        {
            // Used to construct content comboboxes of all pots
            var dict = new EnhancedObservableDictionary<string, I18nString>();

            var key = pot.GetName();
            // The pot name serves both as the dictionary key and as both arguments to
            // StringForKey.
            dict.Add(key, I18nString.GetInstance().StringForKey(key, key));

            // Edit
            var potRow = (SettingKindDict)_settingsCollection[_settingsCollection.Count - 1].Clone();

            potRow.Setting.ContentData     = new EnhancedObservableDictionary<string, I18nString>(dict);
            potRow.Setting.SingleButtonData = potRow.Setting.OtherMaskText;
            potRow.Setting.SubPageType      = SettingType.List;
            potRow.CollectionSelected       = _settingsCollection[_settingsCollection.Count - 1].Index;

            var index = _settingsCollection.Count - 1;

            if (index >= MaximumPots)
            {
                _settingsCollection.RemoveAt(index);
            }

            _settingsCollection.Insert(index < 0 ? 0 : index, potRow);
        }
    }

    public enum FakeSettingPot {
        AddPot = 0,
        WebShopButton
    }
    #endregion
}
}
