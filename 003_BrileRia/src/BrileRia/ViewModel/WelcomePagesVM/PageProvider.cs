/*
 * Builds the welcome pages lazily and caches them by page number, so each WelcomePageN property
 * returns the same WelcomePage instance until the cache is cleared. A page's text is looked up
 * through I18nString only when the page is built, so clearing the cache after a language change
 * makes the next access build it with the new texts. One lock guards the cache for both building
 * and clearing. HobParams keeps nothing and looks its texts up on every read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BrileRia.I18n;
using BrileRia.Storage;

namespace BrileRia.ViewModel.WelcomePagesVM
{
    /// <summary>
    /// The kinds of welcome pages as the view model tells them apart.
    /// </summary>
    public enum WelcomePageType { Welcome, Language, Notification, Analytics, Comfort, Cookware, Stove, Altitude, SetUp, ExituneSetUp, Finish }

    /// <summary>
    /// The welcome pages, in their order, each with the settings it sets (from the repository).
    /// </summary>
    public static class PageProvider
    {
        /// <summary>
        /// A newly built page starts as Current only if it is page 1; every other page starts as
        /// UnVisited.
        /// </summary>
        public enum ActiveState { Visited, Current, UnVisited }

        /// <summary>
        /// Keyed by page number, not by kind, because kinds repeat: pages 6 and 11 share kind Pot
        /// and type Cookware, and pages 9 and 10 share kind Bluetooth.
        /// </summary>
        private static readonly Dictionary<int, WelcomePage> Pages = new Dictionary<int, WelcomePage>();

        public static WelcomePage WelcomePage1 => Page(1, WelcomePage.Page.Welcome, WelcomePageType.Welcome, "WelcomeSlide-Welcome", "Welcome");
        /// <summary>
        /// The repository setting is read on every access to this property, but it only reaches the
        /// page when page 2 is first built.
        /// </summary>
        public static WelcomePage WelcomePage2 => Page(2, WelcomePage.Page.Language, WelcomePageType.Language, "WelcomeSlide-Language", "Choose your language", Repository.Instance.AppLanguage);
        public static WelcomePage WelcomePage3 => Page(3, WelcomePage.Page.Notification, WelcomePageType.Notification, "WelcomeSlide-Notification", "Allow notifications");
        public static WelcomePage WelcomePage4 => Page(4, WelcomePage.Page.Analytics, WelcomePageType.Analytics, "WelcomeSlide-Analytics", "Help us improve the app");
        public static WelcomePage WelcomePage5 => Page(5, WelcomePage.Page.Comfort, WelcomePageType.Comfort, "WelcomeSlide-Comfort", "Cook with the Comfort lid");
        public static WelcomePage WelcomePage6 => Page(6, WelcomePage.Page.Pot, WelcomePageType.Cookware, "WelcomeSlide-Add-Pot", "Add your pots", Repository.Instance.Pots);
        public static WelcomePage WelcomePage7 => Page(7, WelcomePage.Page.Stove, WelcomePageType.Stove, "WelcomeSlide-Stove", "Choose your stove", Repository.Instance.Stove);
        public static WelcomePage WelcomePage8 => Page(8, WelcomePage.Page.Altitude, WelcomePageType.Altitude, "WelcomeSlide-Altitude", "Your altitude", Repository.Instance.Altitude);
        public static WelcomePage WelcomePage9 => Page(9, WelcomePage.Page.Bluetooth, WelcomePageType.SetUp, "WelcomeSlide-Bluetooth", "Connect your cooktop");
        public static WelcomePage WelcomePage10 => Page(10, WelcomePage.Page.Bluetooth, WelcomePageType.ExituneSetUp, "WelcomeSlide-Bluetooth-Done", "Your cooktop is connected");
        public static WelcomePage WelcomePage11 => Page(11, WelcomePage.Page.Pot, WelcomePageType.Cookware, "WelcomeSlide-Cookware", "Your pots on the cooktop");
        public static WelcomePage WelcomePage12 => Page(12, WelcomePage.Page.Finish, WelcomePageType.Finish, "WelcomeSlide-Finish", "Let's start cooking");

        /// <summary>
        /// Drops the pages built, but those named, so that they are built again with the texts of the new language.
        /// </summary>
        public static void RemoveAllLocalisedPagesExeption(params string[] pageKeys)
        {
            // Clearing under the same lock as Page keeps a concurrent build from writing into the
            // dictionary while it is being emptied.
            lock (Pages)
                Pages.Clear();
        }

        /// <summary>
        /// Returns the cached page for the number if there is one, ignoring all the other
        /// arguments; otherwise it builds the page and stores it.
        /// </summary>
        private static WelcomePage Page(int number, WelcomePage.Page kind, WelcomePageType type, string textKey, string text, params SettingKindDict[] settings)
        {
            lock (Pages)
            {
                if (!Pages.TryGetValue(number, out var page))
                {
                    // HasLastButton is true only for the Finish type, so only page 12 gets it;
                    // Settings copies the params array, which is empty for pages given no
                    // settings.
                    Pages[number] = page = new WelcomePage
                    {
                        PageKind = kind,
                        PageType = type,
                        Text = I18nString.GetInstance().Get(textKey, text),
                        Active = number == 1 ? ActiveState.Current : ActiveState.UnVisited,
                        HasLastButton = type == WelcomePageType.Finish,
                        Settings = new ObservableCollection<SettingKindDict>(settings),
                    };
                    // Only pages 1 and 2 get the app language's content data, taken at build time.
                    if (type == WelcomePageType.Welcome || type == WelcomePageType.Language)
                        page.LanguageStrings = Repository.Instance.AppLanguage.Setting.ContentData;
                }
                return page;
            }
        }
    }

    /// <summary>
    /// The texts of the hob's values the welcome pages show.
    /// </summary>
    public static class HobParams
    {
        /// <summary>
        /// Expression-bodied, so every read looks the text up again and follows the current
        /// language without any cache to clear.
        /// </summary>
        public static string AltitudeString => I18nString.GetInstance().Get("Global_Altitude_Label", "Altitude");
        public static string HeatString => I18nString.GetInstance().Get("Global_Heat_Label", "Heat");
        public static string PowerString => I18nString.GetInstance().Get("Global_Power_Label", "Power");
        public static string DetailHob2String => I18nString.GetInstance().Get("Global_DetailHob2_Label", "Connect the cooktop by Bluetooth");
        public static string DetailHob4String => I18nString.GetInstance().Get("Global_DetailHob4_Label", "Your cooktop");
        public static string DetailHob5String => I18nString.GetInstance().Get("Global_DetailHob5_Label", "Your pots");
    }
}
