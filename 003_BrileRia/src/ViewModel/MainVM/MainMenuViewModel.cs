using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.Data;
using BrileRia.I18n;
using BrileRia.Messages;
using BrileRia.Model;
using BrileRia.Resources;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using BrileRia.Utils;
using BrileRia.Views.DialogWindow;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrileRia.ViewModel.MainVM
{
  using Analytics = Microsoft.AppCenter.Analytics.Analytics;
  using Messenger = GalaSoft.MvvmLight.Messaging.Messenger;

  public class MainMenuViewModel : BaseViewModel
  {
    // Needed for Settings easter egg. Maximum time between two clicks
    // on the menu logo and the number of clicks needed.
    private const int MaxClickIntervalMs = 300;
    private const int ClicksNeeded = 5;

    private readonly INavigationService _navigationService;
    private readonly ISystemService _systemService;
    private readonly StartScreenViewModel _startScreenViewModel;

    // Needed for Settings easter egg
    private DateTime _lastClick = DateTime.MinValue;
    private int _clickCounter = 0;

    public ObservableCollection<MainMenuEntry> MainMenuEntries { get; private set; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MainMenuViewModel(INavigationService navigationService, 
      ISystemService systemService
      , StartScreenViewModel startScreenViewModel
      )
    {
      _navigationService = navigationService;
      _systemService = systemService;
      _startScreenViewModel = startScreenViewModel;

      Messenger.Default.Register<RestClientMessage.Language>(
        this, HandleRestClientMessageLanguage);

      CreateEntries();
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnMenuLogoClicked()
    {
      // Easter egg for settings-access
#if !PRODUCTION_USER
      if (DateTime.Now - _lastClick < TimeSpan.FromMilliseconds(MaxClickIntervalMs))
      {
        _clickCounter++;
      }
      else
      {
        _clickCounter = 1;
      }
      _lastClick = DateTime.Now;

      if (_clickCounter >= ClicksNeeded)
      {
        _clickCounter = 0;
        _navigationService.NavigateTo("SettingsPage");
      }
#endif
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CreateEntries()
    {
      MainMenuEntries = new()
      {
        new MainMenuEntry(I18nString.GetInstance().Get("menu_detect_cookware", "Detect cookware"),
          "LogoRecipeAppPNG.png", 
          () => _navigationService.NavigateTo(nameof(DetectCookwareViewModel)), 
          "MenuCookwareDetection"),
        new MainMenuEntry(
          DeviceInfo.Current.Platform == DevicePlatform.iOS ? I18nString.GetInstance().Get("menu_camera", "Camera") : I18nString.GetInstance().Get("menu_gallery", "Gallery"),
          DeviceInfo.Current.Platform == DevicePlatform.iOS ? "menu_camera.png" : "menu_galerry.png",
          () => _navigationService.NavigateTo(nameof(RecipeCamViewModel)),
          DeviceInfo.Current.Platform == DevicePlatform.iOS ? "MenuPhoto" : "MenuGallery"),
        new MainMenuEntry(I18nString.GetInstance().Get("menu_stove", "Stove"), 
          "Stove_Firetering.png", 
          () => _navigationService.NavigateTo(nameof(StoveViewModel)), "MenuStove"),
        new MainMenuEntry(I18nString.GetInstance().Get("menu_start_page", "Start page"),
          "StartPage.jpg", 
          () => _startScreenViewModel.Show(true), 
          "MenuStartPage"),
        new MainMenuEntry(I18nString.GetInstance().Get("menu_feedback", "Feedback"), "", () => 
        {
          var restService = DependencyService.Get<IRestService>() as RestService;
          Analytics.TrackEvent("FeedbackClicked", new Dictionary<string, string>()
          {
            { nameof(restService.DeviceId), restService.DeviceId }
          });
          new YesNoDialog(DialogWindow.Question, I18nString.GetInstance().Get("menu_feedback", "Feedback"), I18nString.GetInstance().Get("feedback_question", "Would you like to give us feedback on our web site?"), I18nString.GetInstance().Get("feedback_yes", "Yes"),
            I18nString.GetInstance().Get("feedback_no", "No"), status =>
            {
              if (status == DialogWindow.ButtonPressed.LeftButton)
              {
                _systemService.OpenUrl(Path.Combine(CloudStorage.HomeAddress, CloudStorage.FeedbackPageUrl));
              }
            });
        }, "MenuFeedback"),
        new MainMenuEntry(I18nString.GetInstance().Get("menu_settings", "Settings"),
          "menu_setting.png",
          () => _navigationService.NavigateTo("SettingsPage"), "MenuSettings"),
        new MainMenuEntry(I18nString.GetInstance().Get("menu_help", "Help"), "menu_help.png", 
          OnHelpClicked, "MenuHelp"),
      };
      RaisePropertyChanged(nameof(MainMenuEntries));
    }

    //-----------------------------------------------------------------------------
    // Invokation of all methods triggered by MainMenu entries
    //-----------------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnMenuEntryClicked(MainMenuEntry mme)
    {
      if (mme == null)
        return;

      LogMenuClick(mme);

      _navigationService.IgnoreClicks = true;
      _systemService.ProgramNoticesRemove();

      mme.ExecuteAction?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void HandleRestClientMessageLanguage(RestClientMessage.Language message)
    {
      CreateEntries();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Cleanup()
    {
      base.Cleanup();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnHelpClicked()
    {
      var restService = DependencyService.Get<IRestService>() as RestService;
      Analytics.TrackEvent("OnHelpClicked", new Dictionary<string, string>()
      {
        { nameof(restService.DeviceId), restService.DeviceId }
      });

      var helpTopics = new Dictionary<Stove.Kind, string>
      {
        { Stove.Kind.IH, I18nString.GetInstance().Get("help_stove", "Stove") },
        { Stove.Kind.Gas, I18nString.GetInstance().Get("help_stove", "Stove") },
        { Stove.Kind.VitroKeramic, I18nString.GetInstance().Get("help_stove", "Stove") },
        { Stove.Kind.Induction, I18nString.GetInstance().Get("help_stove", "Stove") },
        { Stove.Kind.Timer, I18nString.GetInstance().Get("help_timer", "Timer") },
        { Stove.Kind.AI, I18nString.GetInstance().Get("help_ai", "Cooking assistant") },
        { Stove.Kind.Cookware, I18nString.GetInstance().Get("help_cookware", "Cookware") },
      };
      var keys = helpTopics.Select(topic => topic.Key).ToList();

      var dialog = new MultipleChoiceDialog(I18nString.GetInstance().Get("help_topics", "Help topics"),
        helpTopics.Select(topic => topic.Value).ToList(), 
        selected => {
          switch (keys[selected])
          {
            case Stove.Kind.IH: OpenHelpDocument(nameof(Stove.Kind.IH)); break;
            case Stove.Kind.Gas: OpenHelpDocument(nameof(Stove.Kind.Gas)); break;
            case Stove.Kind.VitroKeramic: OpenHelpDocument(nameof(Stove.Kind.VitroKeramic)); break;
            case Stove.Kind.Induction: OpenHelpDocument(nameof(Stove.Kind.Induction)); break;
            case Stove.Kind.Timer: OpenHelpDocument(nameof(Stove.Kind.Timer)); break;
            case Stove.Kind.AI: OpenHelpDocument(nameof(Stove.Kind.AI)); break;
            case Stove.Kind.Cookware: OpenHelpDocument(nameof(Stove.Kind.Cookware)); break;
            default: break;
          }
        });
      dialog.Close = selected => {};
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OpenHelpDocument(string identification)
    {
      var language = Repository.Instance.AppLanguage.Value;
      Analytics.TrackEvent("Help_" + identification + "_" + language);
      _systemService.OpenUrl(Path.Combine(CloudStorage.HomeAddress, 
        CloudStorage.HelpPageUrl, "docs/Benutzerhandbuch_" + identification + "_" + language + ".pdf"));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LogMenuClick(MainMenuEntry menuEntry)
    {
#if PRODUCTION_USER
      var dictionary = new Dictionary<string, string>
      {
        { MainMenu.AnalyticsId, menuEntry.AnalyticsId },
        { MainMenu.AnalyticsAction, menuEntry.ExecuteAction?.GetMethodInfo().Name },
      };

      Analytics.TrackEvent(nameof(MainMenuViewModel), dictionary);
#endif
    }
  }
}
