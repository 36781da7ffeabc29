using System.Collections.Generic;
using System.Threading.Tasks;

using BrileRia.I18n;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using BrileRia.Utils;
using BrileRia.Views.Dialogs;

namespace BrileRia.ViewModel.SettingsVM
{
public partial class PotSettings
{
    /// <summary>
    /// The pots of the repository, shown below the web shop row, above the row that adds a pot.
    /// </summary>
    public PotSettings()
    {
        _pots              = Repository.Instance.Pots;
        PotWebShopRow      = Row(FakeSettingPot.WebShopButton, "Global_PotWebShop_Label", "Pot web shop");
        AddPotRow          = Row(FakeSettingPot.AddPot, "Global_AddPot_Label", "Add pot");
        _settingsCollection = new EnhancedObservableCollection<SettingKindDict>();
        // BuildCollection adds both rows to the collection, so the rows and the collection must be
        // set before it runs.
        BuildCollection();
    }

    private static SettingKindDict Row(FakeSettingPot kind, string textKey, string text)
    {
        // The row's value and its content key are both the enum member's name, for example
        // "AddPot".
        var row = new FakeSettingKindDict(new KeyValuePair<string, string>("pots", kind.ToString()));
        row.Setting.ContentData.Add(kind.ToString(), I18nString.GetInstance().Get(textKey, text));
        row.Setting.SubPageType = SettingType.Content;
        return row;
    }

    /// <summary>
    /// The pot whose details the user sets: a new pot when none is given.
    /// </summary>
    private Task<Pot> PotDetails(Pot pot)
    {
        // Completes at once. A null pot gives a new Pot, never null.
        return Task.FromResult(pot ?? new Pot());
    }

    /// <summary>
    /// Asks whether the pot is to be deleted.
    /// </summary>
    private void PotActions(Pot pot)
    {
        // The pot is deleted only from the callback passed here.
        DialogService.ShowMessage(pot.GetName(), I18nString.GetInstance().Get("MSG_DELETE_POT", "Delete this pot?"),
            I18nString.GetInstance().Get("MSG_DELETE_POT_BUTTON", "Delete"), I18nString.GetInstance().Get("Global_Back_Label", "Back"),
            () => DeletePot(pot), null, true, true);
    }
}
}
