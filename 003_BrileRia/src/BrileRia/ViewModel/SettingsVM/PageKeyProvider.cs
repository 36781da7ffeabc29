namespace BrileRia.ViewModel.SettingsVM
{
    /// <summary>
    /// The keys of the pages the settings open or look for on the navigation's stack.
    /// </summary>
    public static class PageKeyProvider
    {
        public const string Settings = "SettingsPage";
        public const string SubSettings = "SubSettingsPage";
        public const string Setup = "SetupPage";
        public const string WelcomePage = "WelcomePages";
        /// <summary>
        /// This key is the view model's type name, so renaming the class changes the key.
        /// </summary>
        public const string ServerDialog = nameof(ServerDialogViewModel);
        public const string Alarm = "AlarmPage";
        public const string Timer = "TimerPage";
        public const string DialPad = "DialPadPage";
    }
}
