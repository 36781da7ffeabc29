/*
 * Gives every text key a named constant, grouped into nested static classes by screen or feature,
 * so callers write Texts.Dialog.Body.SaveTime instead of a raw string. Besides keys, it holds two
 * enum-to-key dictionaries in RecipeDetail, two plain words under Notifications.Titles and ordered
 * lists in FilterInfo. Several constants share one value, so they name the same entry. A key given
 * to I18nString.StringForKey is matched exactly, first in the app language and then in English. If
 * neither has it, the key itself comes back, so a key with no entry shows as raw text instead of
 * failing.
 */
namespace BrileRia.I18n {
  using System.Collections.Generic;
  using RecipeDatabaseClient.Models;

  /// <summary>
  /// The nested classes only group names and cannot be instantiated. Members declared const are
  /// copied into calling code at compile time, while the static readonly lists, dictionaries and
  /// titles are read at run time. A changed const therefore reaches other assemblies only once they
  /// are rebuilt.
  /// </summary>
  public static class Texts {
    public static class RecipeDetail {
      //RecipeDetailView
      public const string Recipe = "recipe";
      public const string BaseRecipe = "base_recipe";
      //TopinfoView
      public const string Difficulty = "difficulty";
      /// <summary>
      /// Holds the same key as FilterInfo.DurationTitle, so both show one entry and editing its
      /// text changes both. EasyCook.Time below is a separate member with its own key.
      /// </summary>
      public const string Time = "total_time_filter";
      public const string EnoughForApp = "enough_for_app";
      public const string EnoughFor = "enough_for";
      public const string Persons = "persons";
      public const string PersonAmount = "person_amount";
      //ArticleCardView
      public const string Product = "cookware";
      //NutritionView
      public const string NutritionalValue = "nutritional_value";
      public const string PerPerson = "per_person";
      public const string IngredientsNutrition = "ingredients_nutrition";
      public const string Carbohydrates = "carbohydrates";
      public const string ThereofSugar = "thereof_sugar";
      public const string Fat = "fat";
      public const string Protein = "protein";
      public const string Gram = "gram";
      public const string Allergens = "allergens";
      //TimingView
      public const string ApproxTime = "approx";
      /// <summary>
      /// Hour and Hours are separate keys; StringForKey does no plural handling, so the caller
      /// picks which one to show for a given count.
      /// </summary>
      public const string Minutes = "minutes";
      public const string Hour = "hour";
      public const string Hours = "hours";
      /// <summary>
      /// Note reads "preparation_time", while PreparationTime reads "recipe_preparation_time"; the
      /// member names do not follow the keys, so choose by value.
      /// </summary>
      public const string Note = "preparation_time";
      public const string CookingTime = "cooking_time";
      public const string PreparationTime = "recipe_preparation_time";
      public const string CookTime = "recipe_cook_time";
      //EasycookView
      public const string LorriTorValue = "lorritor_value";

      /// <summary>
      /// Maps each recipe difficulty to its key; the values equal the first three entries of
      /// FilterInfo.Difficulty. A member with no entry throws KeyNotFoundException through the
      /// indexer, so TryGetValue is the path that tolerates it. The Categories map below works the
      /// same way, and there Instruction maps to "cook". Both maps are shared static instances, so
      /// adding or removing an entry changes them for every reader.
      /// </summary>
      public static readonly Dictionary<RecipeDifficulty, string> Difficulties = new Dictionary<RecipeDifficulty, string> {
        {RecipeDifficulty.Easy, "easy"},
        {RecipeDifficulty.Medium, "medium"},
        {RecipeDifficulty.Difficult, "difficult"}
      };
      public const string Accessory = "special_accessory";
      //RecipePartListView
      public static readonly Dictionary<RecipePartEntity.CategoryKind, string> Categories = new Dictionary<RecipePartEntity.CategoryKind, string> {
        {RecipePartEntity.CategoryKind.IngredientList, "ingredients"},
        {RecipePartEntity.CategoryKind.Preparation, "preparation"},
        {RecipePartEntity.CategoryKind.Instruction, "cook"}
      };

      /// <summary>
      /// Inside this class an unqualified Time means EasyCook.Time ("easy_cook_time"), not
      /// RecipeDetail.Time; from outside, both need their full path.
      /// </summary>
      public static class EasyCook {
        public const string AddPot = "easy_cook_add_pot";
        public const string NoPot = "easy_cook_no_pot";
        public const string ChoosePot = "easy_cook_choose_pot";
        public const string WrongPot = "easy_cook_wrong_pot";
        public const string PotUsing = "easy_cook_pot_using";
        public const string MorePots = "easy_cook_more_pots";
        public const string ChoosePotSize = "easy_cook_choose_pot_size";
        public const string Start = "easy_cook_start";
        public const string CuttingStyle = "easy_cook_cutting_style";
        public const string Time = "easy_cook_time";
      }
    }

    /// <summary>
    /// Unlike the other groups, these titles are static readonly capitalised words rather than
    /// lowercase keys.
    /// </summary>
    public static class Notifications {
      public static class Titles {
        /// <summary>
        /// If given to StringForKey and found in neither the app language nor English, "Cook" comes
        /// back unchanged, so the English word is also the shown text.
        /// </summary>
        public static readonly string CookInstruction = @"Cook";
        public static readonly string Hint = @"Hint";
      }
    }

    /// <summary>
    /// The Duration list holds slider stops every 15 minutes: index i up to 12 reads i × 15, so
    /// index 4 is "60" and index 12 is "180". Index 13 is "inf", the open top of the range.
    /// Inserting or removing a stop shifts every later index.
    /// </summary>
    public static class FilterInfo {
      public const string DifficultyTitle = "difficulty";

      /// <summary>
      /// Same key as RecipeDetail.Time; DifficultyTitle above likewise equals
      /// RecipeDetail.Difficulty.
      /// </summary>
      public const string DurationTitle = "total_time_filter";

      //Max value is just needed for drawing the slider
      public static readonly List<string> Duration = new List<string> { "0", "15", "30", "45", "60", "75", "90", "105", "120", "135", "150", "165", "180", "inf" };

      /// <summary>
      /// Six choices: the three single levels followed by three level ranges. The first three match
      /// the Difficulties values.
      /// </summary>
      public static readonly List<string> Difficulty = new List<string> { "easy", "medium", "difficult", "easy-medium", "medium-difficult", "easy-difficult" };

      /// <summary>
      /// Lines up with Difficulty by position: the suffixes 1, 2, 3, 12, 23, 13 run against easy,
      /// medium, difficult, easy-medium, medium-difficult, easy-difficult. So index 3,
      /// "simple_diffuculty_12", goes with "easy-medium". Reordering one list without the other
      /// breaks that pairing when both are read with one index.
      /// </summary>
      public static readonly List<string> DifficultyDescription = new List<string> {
        "simple_diffuculty_1",
        "simple_diffuculty_2",
        "simple_diffuculty_3",
        "simple_diffuculty_12",
        "simple_diffuculty_23",
        "simple_diffuculty_13"
      };

    }

    /// <summary>
    /// Keys for the cook assistant, split by topic into automatic cooking, Bluetooth, button
    /// labels, phases and messages.
    /// </summary>
    public static class CookAssistant {
      public const string CookAssistantText = "cook_assistant";
      public const string Active = "active";
      public const string Background = "cookassistant_background";

      /// <summary>
      /// HobOn and ConnectivityOn use a "guided_cooking" prefix while the rest start with
      /// "auto_cook". The lookup compares whole strings, so the prefix carries no grouping.
      /// </summary>
      public static class AutoCook {
        public const string HobOn = "guided_cooking_hob_on";
        public const string ConnectivityOn = "guided_cooking_connectivity_on";
        public const string Setup = "auto_cook_setup";
        public const string SetupShort = "auto_cook_setup_short";
        public const string ErrorNotPermitted = "auto_cook_error_not_permitted";
        public const string ErrorUnexpected = "auto_cook_error_unexpected";
        public const string LevelOverride = "auto_cook_level_override";
        /// <summary>
        /// The member name and key differ: this reads "auto_cook_timeout_started".
        /// </summary>
        public const string ExtendedControlOffTimeout = "auto_cook_timeout_started";
        public const string HobConnect = "auto_cook_hob_connect";
        public const string CookAreaName = "auto_cook_control_area_name";
        /// <summary>
        /// Interruption causes come with different sets of keys. ExtControl and PowerOff have body,
        /// notification and title; UserIntervention has body and title; Disconnect and Cancelled
        /// have only a body. Prefix is a separate key. A caller needing a title or notification for
        /// the last two has no key here to use.
        /// </summary>
        public static class Interruption {
          public const string Prefix = "auto_cook_interruption_prefix";
          public const string UserIntervention = "auto_cook_interruption_user_intervention";
          public const string UserInterventionTitle = "auto_cook_interruption_user_intervention_title";
          public const string ExtControl = "auto_cook_interruption_ext_control";
          public const string ExtControlNotification = "auto_cook_interruption_ext_control_notification";
          public const string ExtControlTitle = "auto_cook_interruption_ext_control_title";
          public const string PowerOff = "auto_cook_interruption_power_off";
          public const string PowerOffNotification = "auto_cook_interruption_power_off_notification";
          public const string PowerOffTitle = "auto_cook_interruption_power_off_title";
          public const string Disconnect = "auto_cook_interruption_disconnect";
          public const string Cancelled = "auto_cook_interruption_cancelled";
        }
      }

      /// <summary>
      /// ConnectingDelay reads "bluetooth_comfort_connect_delay"; Connecting here differs from
      /// CookPhases.Connecting ("connecting").
      /// </summary>
      public static class Bluetooth {
        public const string Button = "bluetooth_button";
        /// <summary>
        /// A separate key from Button, so the HPC variant can carry its own text.
        /// </summary>
        public const string ButtonHPC = "bluetooth_button_hpc";
        public const string Connecting = "bluetooth_connecting";
        public const string ConnectingDelay = "bluetooth_comfort_connect_delay";
        public const string OutOfRange = "bluetooth_out_of_range";
        public const string SignalSearch = "bluetooth_singal_search";

      }

      /// <summary>
      /// Ok and Cancel hold the same keys as General.OK and General.Cancel, and StartTimer the same
      /// as Messages.StartTimer, so each pair shares one entry.
      /// </summary>
      public static class ButtonText {
        public const string Ok = "ok_button_text";
        public const string StartTimer = "start_timer";
        public const string RestartTimer = "restart_timer_button_text";
        public const string Details = "details_button_text";
        public const string Cancel = "cancel_button_text";
        public const string Break = "break_button_text";
        public const string Continue = "continue_button_text";
        public const string StartCookAssistent = "start_cookassistent_button_text";
        public const string BackToRecipe = "back_to_recipe";
        public const string TimeAdjust = "time_adjust";
        public const string Skip = "skip_button_text";
        public const string Help = "help_button_text";
        /// <summary>
        /// Unlike its neighbours, this key is mixed case with a hyphen. StringForKey matches keys
        /// case-sensitively, so the casing must stay as written.
        /// </summary>
        public const string Solved = "ErrorMessage-ButtonSolved";
      }

      /// <summary>
      /// RingOne and RingTwo read "ring_1" and "ring_2"; SteamRelease follows the mixed-case,
      /// hyphenated style of the Settings keys.
      /// </summary>
      public static class CookPhases {
        public const string Heatup = "heating_up";
        public const string Boiling = "boiling";
        public const string Cooking = "cooking";
        public const string Countdown = "countdown";
        public const string TimerTime = "timer_time";
        public const string Paused = "paused";
        public const string Finished = "finished";
        public const string RingOne = "ring_1";
        public const string RingTwo = "ring_2";
        public const string CoolingDown = "cooling_down";
        public const string SoftCooking = "softcooking";
        public const string Connecting = "connecting";
        public const string SteamRelease = "Cooksets_SteamRelease-title";
      }

      /// <summary>
      /// StartTimer is the same key as ButtonText.StartTimer, and Heatup here
      /// ("heatup_status_message") differs from CookPhases.Heatup ("heating_up").
      /// </summary>
      public static class Messages {
        public const string StartTimer = "start_timer";
        /// <summary>
        /// These three keys end in a number, and the whole string, number included, is the key;
        /// changing the digits points at a different entry.
        /// </summary>
        public const string SteamReleasePassive = "DmcMessage-10054";
        public const string SteamReleaseManual = "DmcMessage-10053";
        public const string SteamReleaseFast = "DmcMessage-10052";
        public const string RingMessage = "ring_message";
        /// <summary>
        /// RingOneMessagePart and RingTwoMessagePart are separate keys from RingMessage and from
        /// CookPhases.RingOne and RingTwo.
        /// </summary>
        public const string RingOneMessagePart = "ring_1_message_part";
        public const string RingTwoMessagePart = "ring_2_message_part";
        public const string RingHold = "ring_hold_message";
        public const string TimerFinished = "timer_finished";
        public const string GoodAppetite = "good_appetite";

        /// <summary>
        /// The four instruction keys share the "DTHP_instruction_" prefix and are distinct from the
        /// keys below that start with "heatup_status_".
        /// </summary>
        public const string SoftCookingInstruction = "DTHP_instruction_softcooking";
        public const string StartSoftCookingInstruction = "DTHP_instruction_start_softcooking";
        public const string BoilingInstruction = "DTHP_instruction_steamflag";
        public const string KeepBoilingInstruction = "DTHP_instruction_keep_boiling";

        public const string Heatup = "heatup_status_message";
        public const string Cook = "heatup_status_cook";
        public const string Cooling = "heatup_status_cooling";
        public const string SoftCooking = "heatup_status_soft_cooking";
      }
    }

    /// <summary>
    /// Background here is "cooktop_background", distinct from CookAssistant.Background
    /// ("cookassistant_background").
    /// </summary>
    public static class CooktopManager {
      public const string Title = "cooktop_manager_title";
      public const string ZoneOff = "cooktop_zone_off";
      public const string DialogTitle = "cooktop_dialog_title";
      public const string DialogText = "cooktop_dialog_text";
      public const string Background = "cooktop_background";

      public const string HintNeededAssistant = "hint_needed_assistant";
      public const string HintNeededActiveRecipe = "hint_needed_active_recipe";
    }

    /// <summary>
    /// Dialog keys are split into bodies and titles. Only FillingAmount, AudioVolumeLow and
    /// SaveTime appear in both groups, each with its own key per group.
    /// </summary>
    public static class Dialog {
      public static class Body {
        public const string CookProcessAlreadyRunning = "dialog_body_cookprocess_running";
        public const string CookProcessSameRunning = "dialog_body_cookprocess_same_running";
        public const string CookProcessErrorLoading = "dialog_body_cookprocess_error_loading";
        public const string CookProcessErrorPotTooSmall = "dialog_body_cookprocess_error_pot_small";
        public const string CookProcessAbort = "dialog_body_cookprocess_abort";
        public const string CookProcessAbortEarly = "dialog_body_cookprocess_abort_early";
        public const string RecipeErrorLoading = "dialog_body_error_in_recipe";
        public const string BluetoothEnable = "dialog_body_bluetooth_enable";
        public const string BluetoothActivating = "dialog_body_bluetooth_activating";
        public const string LocationDisabled = "dialog_body_location_disabled";
        public const string PreventSettingsChange = "dialog_body_prevent_settings";
        public const string FillingAmount = "dialog_filling_amount_body";
        public const string FillingAmountHelp = "dialog_filling_amount_help_body";
        /// <summary>
        /// The filling amount help has two keys, one plain and one ending "_hpc"; the caller picks
        /// which.
        /// </summary>
        public const string FillingAmountHelpHotpan = "dialog_filling_amount_help_body_hpc";
        public const string ChooseCooktopModel = "dialog_body_choose_cooktop_model";
        public const string AudioVolumeLow = "dialog_body_audio_volume_low";
        public const string SaveTime = "dialog_body_save_time";
        public const string SettingLanguage = "dialog_body_set_language";
        public const string NoPotAvailable = "dialog_body_no_pot_available";
        /// <summary>
        /// Name and key differ: LocationPermission reads "dialog_body_bluetooth_conviction", while
        /// LocationDisabled is the "dialog_body_location_disabled" entry.
        /// </summary>
        public const string LocationPermission = "dialog_body_bluetooth_conviction";

        public const string CookDistanceHint = "dialog_body_cook_distance_hint";
        public const string FavoritesTooMuch = "dialog_body_favorites_too_much";
        public const string FavoritesEmpty = "dialog_body_favorites_empty";
        public const string FilterFavoritesNoResult = "dialog_body_filter_favorites_no_result";
        public const string TooLongURl = "dialog_body_too_long_url";
        public const string ComfortInitialize = "dialog_body_comfort_initialize";
      }

      public static class Title {
        public const string Help = "dialog_title_help";
        public const string FillingAmount = "dialog_filling_amount_title";
        public const string AudioVolumeLow = "dialog_title_audio_volume_low";
        public const string SaveTime = "dialog_title_save_time";
        public const string SaveBoilTime = "dialog_title_save_boil_time";
        public const string SaveSoftTime = "dialog_title_save_soft_time";
      }
    }

    /// <summary>
    /// Email here ("feedback_email") differs from Form.Email ("email"), and NoEmailGiven reads
    /// "feedback_email_missing".
    /// </summary>
    public static class Feedback {
      public const string Button = "feedback_button";
      public const string Menu = "feedback_menu";
      public const string Title = "feedback_title";
      public const string Name = "feedback_name";
      public const string Email = "feedback_email";
      public const string Message = "feedback_message";
      public const string SendButton = "feedback_send_button";
      public const string SendSuccess = "feedback_send_success";
      public const string SendError = "feedback_send_error";
      public const string NoEmailGiven = "feedback_email_missing";
      public const string Error = "feedback_error";
      public const string Optional = "feedback_optional";
      public const string PrivacyHint = "feedback_privacy_hint";
    }

    /// <summary>
    /// Form field keys are bare words with no group prefix, so they share entries with any other
    /// constant using the same word.
    /// </summary>
    public static class Form {
      public const string Male = "male";
      public const string Female = "female";
      public const string Firstname = "first_name";
      public const string Lastname = "last_name";
      public const string Street = "street";
      public const string AddressSuffix = "address_suffix";
      public const string ZipCode = "zip_code";
      public const string City = "city";
      public const string Email = "email";
    }

    /// <summary>
    /// Keys used across screens. OK and Cancel match ButtonText.Ok and ButtonText.Cancel, and
    /// Welcome matches Recipe.Welcome.
    /// </summary>
    public static class General {
      public const string Information = "information_title";
      public const string Advice = "advice_title";
      public const string Hint = "hint_title";
      public const string TimePickerTitle = "timepicker_title";
      public const string SettingUp = "setting_up";
      public const string Cookwares = "cookwares";
      public const string FilterHeader = "filter_header";
      public const string Welcome = "welcome";
      public const string StartRecipes = "start_recipes";
      public const string StartBaseRecipes = "start_base_recipes";
      public const string Recipes = "recipes";
      public const string OK = "ok_button_text";
      public const string Cancel = "cancel_button_text";
      public const string CancelCookprocess = "button_cancel_cookprocess";
      public const string Yes = "yes";
      public const string No = "no";
      public const string Or = "or";
      public const string Revert = "revert";
      public const string Help = "help";
      public const string Search = "search";
      public const string SearchInitial = "initial_search_text";
      public const string NoSearchResult = "no_search_result";
      public const string RecipeLoading = "recipe_loading";
      public const string Back = "back";
      public const string Next = "next";
      public const string Later = "later";
      public const string Now = "now";
      public const string More = "more";
      public const string Finish = "finish";
      public const string Delete = "delete";
      public const string None = "none";
      public const string Activate = "activate";
      public const string CookZone = "cook_zone";
      public const string EasyCook = "easy_cook";
      public const string StartWelcome = "start_welcome_screen";
      public const string FilterSliderEmpty = "filter_slider_empty";
      public const string Circa = "circa";
      public const string Change = "change";
      public const string Liter = "liter";
      public const string Stop = "stop";
      public const string Attention = "attention";
      public const string Accept = "accept";
      public const string ShowHintNoMore = "show_hint_no_more";
      public const string OpenSystemSettings = "button_open_systemsettings";
      public const string Close = "close";

      //notification channel
      public const string NotificationChannelCooktop = "notification_channel_cooktop";
      /// <summary>
      /// The key is split across two lines only for length; it is one string.
      /// </summary>
      public const string NotificationChannelCooktopDescription =
        "notification_channel_cooktop_description";
    }

    /// <summary>
    /// Several keys come in pairs for two cases, such as SuccessTitle and SuccessTitleNoName, or
    /// IntroText and IntroTextNoHob, and the caller chooses one.
    /// </summary>
    public static class HotpanPromotion {
      public const string Title = "promotion_hotpan_title";
      public const string IconText = "promotion_hotpan_icon_text";
      public const string ShortText = "promotion_hotpan_short_text";
      public const string ShortTextDate = "promotion_hotpan_short_text_date";
      public const string IntroText = "promotion_hotpan_intro_text";
      public const string IntroTextNoHob = "promotion_hotpan_intro_text_no_hob";
      public const string Privacy = "promotion_hotpan_privacy";
      public const string PrivacyHint = "promotion_hotpan_privacy_hint";
      public const string SendButton = "promotion_send_button";
      public const string SuccessTitle = "promotion_hotpan_success_title";
      public const string SuccessTitleNoName = "promotion_hotpan_success_title_no_name";
      public const string SuccessContent = "promotion_hotpan_success_content";
      public const string LorriTorWebShopButton = "promotion_hotpan_lorritor_shop_button";
      public const string LaterButton = "promotion_hotpan_hob_setup_later";
      public const string WaitingDialogContent = "promotion_hotpan_registration";
      public const string ErrorUnknown = "promotion_hotpan_error_unknown";
      public const string ErrorPersonalData = "promotion_hotpan_error_personal_data";
      public const string ErrorEmail = "promotion_hotpan_error_email";
      public const string ErrorSerial = "promotion_hotpan_error_serial";
      /// <summary>
      /// ShopLink holds a key string, not an address.
      /// </summary>
      public const string ShopLink = "promotion_hotpan_lorritor_shop_link";
      public const string DialogButtonShowPromoNoMore = "promotion_hint_show_no_more";
    }

    /// <summary>
    /// Like ShopLink, these values are keys rather than addresses. Menu holds matching title keys,
    /// such as "website_title" for Website.
    /// </summary>
    public static class Links {
      public const string Website = "website_link";
      public const string Webshop = "webshop_link";
      public const string Information = "information_link";
      public const string History = "history_link";
      public const string CookingKnowhow = "cookingknowhow_link";
      public const string StoreLocations = "storelocations_link";
    }

    /// <summary>
    /// Menu labels come with a body or link key beside them, e.g. GuidedCookingHobs with
    /// GuidedCookingHobsLink, and Impressum with ImpressumBody.
    /// </summary>
    public static class Menu {
      public const string Impressum = "menu_impressum";
      public const string ImpressumBody = "impressum_body";
      public const string Service = "menu_service";
      public const string ServiceBody = "service_body";
      public const string GuidedCookingInformation = "menu_guided_cooking_information";
      public const string GuidedCookingInformationLink = "menu_guided_cooking_information_link";
      public const string GuidedCookingHobs = "menu_guided_cooking_hobs";
      public const string GuidedCookingHobsLink = "menu_guided_cooking_hobs_link";
      public const string ResellerSearch = "menu_reseller_search";
      public const string ResellerSearchLink = "menu_reseller_search_link";
      public const string MoreApps = "menu_more_apps";
      public const string MoreAppsLink = "menu_more_apps_link";
      public const string Website_Title = "website_title";
      public const string History_Title = "history_title";
      public const string Webshop_Title = "webshop_title";
      /// <summary>
      /// Shares "information_title" with General.Information, so both show one entry.
      /// </summary>
      public const string Inforamtion_Title = "information_title";
      public const string CookingKnowhow_Title = "cookingknowhow_title";
      public const string StoreLocations_Title = "storelocations_title";
    }

    public static class Recipe {
      public const string Welcome = "welcome";
      public const string WelcomeWelcome = "welcome_welcome";
      public const string WelcomeToThe = "welcome_to_the";
      public const string WelcomeWorldCooking = "welcome_world_cooking";
    }

    /// <summary>
    /// Keys of the form "Sets_Name-listN" count N from 0 in declaration order within each setting:
    /// Celsius is list0 and Fahrenheit list1.
    /// </summary>
    public static class Settings {
      public const string Title = "settings";
      public const string RegionLanguage = "region_language";
      public const string RegionSelectionTitle = "region_choice";
      public const string PleaseChoose = "please_choose";
      public const string AltitudeTitle = "altitude";
      public const string AltitudeUnit = "altitude_unit";
      public const string AltitudeAutomatic = "altitude_automatic";
      public const string AltitudeReadError = "altitude_error_read";
      public const string TemperatureTitle = "Sets_Temperature-title";
      public const string TemperatureCelsius = "Sets_Temperature-list0";
      public const string TemperatureFahrenheit = "Sets_Temperature-list1";
      public const string StoveKindTitle = "Sets_StoveType-title";
      /// <summary>
      /// Stove kinds run list0 to list3 as Ceramic, Induction, Iron and Gas. Any code that builds
      /// these keys from an index depends on that order.
      /// </summary>
      public const string StoveKindCeramic = "Sets_StoveType-list0";
      public const string StoveKindInduction = "Sets_StoveType-list1";
      public const string StoveKindIron = "Sets_StoveType-list2";
      public const string StoveKindGas = "Sets_StoveType-list3";
      public const string StoveZonesTitle = "Sets_StoveZones-title";
      public const string StoveLevelsTitle = "Sets_StoveLevels-title";
      public const string StoveLevelGasLow = "stove_level_gas_low";
      public const string StoveLevelGasMedium = "stove_level_gas_medium";
      public const string StoveLevelGasHigh = "stove_level_gas_high";
      public const string StoveHasBoostTitle = "Sets_BoostFunction-title";
      /// <summary>
      /// Here list0 is Yes and list1 is No.
      /// </summary>
      public const string StoveHasBoostYes = "Sets_BoostFunction-list0";
      public const string StoveHasBoostNo = "Sets_BoostFunction-list1";
      public const string ComfortPotSizeTitle = "Sets_Potsize-title";
      /// <summary>
      /// The three pot size keys differ only in their final digit, 4, 6 or 8, matching the member
      /// names.
      /// </summary>
      public const string ComfortPotSize4 = "Sets_Potsize-22-4";
      public const string ComfortPotSize6 = "Sets_Potsize-22-6";
      public const string ComfortPotSize8 = "Sets_Potsize-22-8";
      public const string PotTitle = "settings_pot_title";
      public const string AddPotTitle = "settings_add_pot_title";
      public const string PotsTitle = "settings_pots_title";
      public const string PotPromotionText = "pot_settings_promotion_text";
      public const string PotPromotionButton = "pot_settings_promotion_button";
      public const string PotPromotionLink = "pot_settings_promotion_link";
      public const string StartScreen30PercentOff = "start_screen_30_percent_off";
      public const string PotWebShopLink = "pot_webshop_link";
      public const string PotWebShopText = "pot_webshop_text";
      public const string Stove = "settings_stove";
      public const string StoveAutomatic = "stove_automatic";
      public const string StoveHelp = "stove_setting_help";
      public const string Version = "version";
      public const string Analytics = "analytics";
      public const string DuromaticComfort = "duromatic_comfort";
      public const string RestartWelcome = "restart_welcome";
      public const string ComfortProductsNeeded = "comfort_product_needed";
     }

    /// <summary>
    /// Keys for the welcome pages; those with the "WelcomeSlideInfo-" prefix are separate help
    /// entries beside their "WelcomeSlide-" counterparts.
    /// </summary>
    public static class WelcomePages {
      public const string WelcomeText = "WelcomeSlide-Welcome";
      public const string WelcomeTextGC = "WelcomeSlide-WelcomeGC";
      public const string LanguageText = "WelcomeSlide-Language";
      public const string NotificationText = "WelcomeSlide-Notification";
      public const string AnalyticsText = "WelcomeSlide-Analytics";
      public const string AnalyticsHelpText = "WelcomeSlideInfo-Analytics";
      /// <summary>
      /// Shares "analytics" with Settings.Analytics, so this box and the setting show one entry.
      /// </summary>
      public const string AnalyticsSelectBox = "analytics";
      public const string ComfortText = "WelcomeSlide-Comfort";
      public const string PotText = "WelcomeSlide-Pot";
      public const string StoveTextGC = "WelcomeSlide-StoveGC-KRA";
      public const string StoveText = "WelcomeSlide-Stove";
      public const string StoveHelpText = "WelcomeSlideInfo-Stove";
      public const string AltitudeText = "WelcomeSlide-Altitude";
      public const string AltitudeHelpText = "WelcomeSlideInfo-Altitude";
      public const string BluetoothText = "WelcomeSlide-Bluetooth";
      public const string FinishText = "WelcomeSlide-Finish";
      public const string StoveButton = "WelcomeSlide-StoveGC-Button";
      public const string StoveConnect = "WelcomeSlide-StoveGC-Connect";
      public const string StoveSuccess = "WelcomeSlide-StoveGC-Success";
      public const string StoveUnknown = "WelcomeSlide-StoveGC-Unknown";
      public const string StoveErrorPairing = "WelcomeSlide-StoveGC-ErrorPairing";
      public const string StoveErrorTimeout = "WelcomeSlide-StoveGC-ErrorTimeout";
      public const string AddPot = "WelcomeSlide-Add-Pot";
      public const string PotAddedText = "WelcomeSlide-Pot-Done";
      /// <summary>
      /// Wait, Success, Error and Explain each have their own key under one shared prefix.
      /// </summary>
      public const string NotificationDialogWait = "WelcomeSlide-Notification-Dialog-Wait";
      public const string NotificationDialogSuccess = "WelcomeSlide-Notification-Dialog-Success";
      public const string NotificationDialogError = "WelcomeSlide-Notification-Dialog-Error";
      public const string NotificationDialogExplain = "WelcomeSlide-Notification-Dialog-Explain";

      /// <summary>
      /// Language here is "onboarding_language", distinct from LanguageText
      /// ("WelcomeSlide-Language") above.
      /// </summary>
      public const string Language = "onboarding_language";
      public const string TermsOfUseTitle = "terms_of_use_title";
      public const string TermsOfUse = "terms_of_use";
      public const string AnalyticsPrivacyLinkText = "analytics_privacy_link_text";
    }
  }
}
