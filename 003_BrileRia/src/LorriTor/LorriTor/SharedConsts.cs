using System.Collections.Generic;
using BrileRia.Storage.Settings;

namespace BrileRia
{
    public static class SharedConsts
    {
        public enum MessageDependency { Ring, SteamType }

        public static class Documents
        {
            // Map for cooktop manual documents with stove kinds.
            public static readonly Dictionary<Stove.Kind, string> CooktopManuals = new Dictionary<Stove.Kind, string>
            {
#if MAIN_MENU // Stove.Kind has the hob models; which kinds the manuals go with is the main menu's (Help) to join
                { Stove.Kind.Electric, "pdf/manual_cooktop_electric.pdf" },
                { Stove.Kind.Gas, "pdf/manual_cooktop_gas.pdf" },
                { Stove.Kind.Induction, "pdf/manual_cooktop_induction.pdf" }
#endif
            };

            public const string TermsOfUse = "terms_of_use";
            public const string PrivacyStatement = "privacy_statement";
        }

        public static class Images
        {
            public static class Cooktop
            {
                // Icons on cooktop visualization (and maybe elsewhere) for all cooktop states.
                public const string BluetoothOn = "cooktop_bluetooth_on.png";
                public const string BluetoothOff = "cooktop_bluetooth_off.png";
                public const string BluetoothInUse = "cooktop_bluetooth_in_use.png";
                public const string BluetoothWhiteCircle = "bluetooth_white_circle"; // vector image that stays white regardless of tintColor
                public const string PotInUse = "cooktop_pot_in_use.png";
                public const string Icon = "cooktop.png";
                public const string IconInactive = "cooktop_inactive.png";
                public const string Zones4 = "zones4.png";
                public const string Zones5 = "zones5.png";

                // Buttons on cooktop manager.
                public const string PowerButton = "cooktop_power.png";
                public const string ConnectivityButton = "cooktop_connectivity.png";
                public const string MessageAlert = "sound_active.png";
            }

            public static class MainMenu
            {
                public const string KitchenKnowHow = "chefhat.png";
                public const string History = "books.png";
                public const string WebShop = "trolley.png";
                public const string StoreLocator = "home.png";
                public const string Information = "info_gray.png";
                public const string Settings = "settings.png";
            }

            public static class Misc
            {
                public const string BluetoothEnabled = "bluetooth_dark_gray.png";
                public const string BluetoothDisabled = "bluetooth_light_gray.png";
                public const string BluetoothWhite = "bluetooth_white.png";
                public const string Bluetooth = "bluetooth.png";
                public const string CloseGrey = "close_grey.png";
                public const string CheckboxChecked = "checkbox_checked.png";
                public const string CheckboxUnchecked = "checkbox_unchecked.png";
                public const string FillingAmount = "potfillscale.png";
                public const string Information = "info_light.png";
            }

            public static class Settings
            {
                public const string Language = "language.png";
                public const string Altitude = "sealevel";
                public const string Temperature = "temperature";
                public const string StoveKind = "stovetype";
                public const string Pots = "pots";
                public const string Version = "version";
                public const string RestartWelcome = "restart_welcome";
            }
        }

        public static class Assets
        {
            public const string Back = "back";
            public const string BluetoothOff = "bluetooth_off";
            public const string BluetoothOn = "bluetooth_on";
            public const string Connectivity = "connectivity_margin";
            public const string Delete = "delete";
            public const string Menu = "menu_open";
            public const string OnOff = "on_off_margin";
            public const string Search = "search";
            public const string Temperature = "temperature";
            public const string Language = "language";
            public const string FilterChefshatGreen = "filter_chefshat_green";
            public const string FilterChefshatGray = "filter_chefshat_gray";
            public const string FilterClockGreen = "filter_clock_green";
            public const string FilterClockGray = "filter_clock_gray";
            public const string BluetoothWhite = "bluetooth_white";
            public const string BluetoothGray = "bluetooth_gray";
            public const string CooktopManager4Zones = "cooktop_manager_jalsara_4";
            public const string CooktopManager5Zones = "cooktop_manager_jalsara_5";
            public const string Advice = "advice";
            public const string Information = "information";
            public const string ExclamationMark = "advice";
            public const string OnButton = "bluetooth_on_button";

            // Cooktop
            public static class Cooktop
            {
                public const string BluetoothOn = "cooktop_bluetooth_on.png";
                public const string BluetoothOff = "cooktop_bluetooth_off.png";
                public const string BluetoothInUse = "cooktop_bluetooth_in_use.png";
                public const string PotInUse = "cooktop_pot_in_use.png";
                public const string Icon = "cooktop.png";
                public const string IconInactive = "cooktop_inactive.png";
                public const string Zones4 = "zones4.png";
                public const string Zones5 = "zones5.png";

                public const string PowerButton = "cooktop_power.png";
                public const string ConnectivityButton = "cooktop_connectivity.png";
            }

            // MainMenu
            public static class MainMenu
            {
                public const string KitchenKnowHow = "chefhat";
                public const string History = "books";
                public const string WebShop = "trolley";
                public const string StoreLocator = "home";
                public const string Information = "info_gray";
                public const string Settings = "settings";
            }

            public static class Settings
            {
                public const string Language = "language.png";
                public const string Altitude = "sealevel";
                public const string Temperature = "temperature";
                public const string StoveKind = "stovetype";
                public const string Pots = "pots";
                public const string Version = "version";
                public const string RestartWelcome = "restart_welcome";
            }
        }

        public static class Misc
        {
            // Image caching
            public const int ImageDiskCacheMB = 50;
            public const int ImageMemoryCacheMB = 50;

            // Misc
            public const int VibrationTimeMs = 200;
            public const int MaximumNumberOfFavorites = 30;
        }

        public static class Sounds
        {
            public const string Alert = "alert.mp3";
            public const string Error = "error.mp3";
            public const string Connect = "connected.mp3";
            public const string Disconnect = "disconnected.mp3";
            public const string Note = "note.mp3";
            public const string Finish = "process_finished.mp3";
        }

        public static class Promotions
        {
            public const string HotpanPromotion = "hotpan_comfort_promotion";
        }
    }
}
