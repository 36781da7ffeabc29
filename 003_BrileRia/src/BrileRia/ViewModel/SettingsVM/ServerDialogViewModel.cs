using BrileRia.Services;

namespace BrileRia.ViewModel.SettingsVM
{
    /// <summary>
    /// The server dialog of another app (server and test mode) that the settings open from the version;
    /// only its page key and the rest service it is handed are known here.
    /// </summary>
    public class ServerDialogViewModel : BaseViewModel
    {
        public override string PageKey => PageKeyProvider.ServerDialog;

        /// <summary>
        /// SettingsViewModel sets this only after navigating to the dialog's page key.
        /// </summary>
        public IRestService RestService { get; set; }
    }
}
