#pragma warning disable CS1591

using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Globalization;
using BrileRia.ViewModel.CooktopManagerVM;
using BrileRia.ViewModel.MainVM;
using BrileRia.ViewModel.SettingsVM;
using BrileRia.ViewModel.WelcomePagesVM;
using BrileRia.ViewModel.FeedbackVM;
#if COOKTOP_MODELS
using BrileRia.Model.Actuators;
#endif

namespace BrileRia.ViewModel
{
    
    public class ViewModelLocator
    {
        public const string MainPageKey = "MainPage";
        public const string SubMainPageKey = "SubMainPageKey";
        public const string SettingsPageKey = "SettingsPage";
        public const string RecipePageKey = "RecipePage";
        public const string CookAssistantPageKey = "CookAssistantPage";
        public const string CooktopManagerPageKey = "CooktopManagerPage";
        public const string CooktopSelectorPageKey = "CooktopSelectorPage";
        public const string FeedbackPageKey = "FeedbackPage";
        public const string TextPageKey = "TextPage";
        public const string WebPageKey = "WebPage";

        // The Views that use the NavigationBar's Logo.
        public static readonly Dictionary<string, bool> UseLogoInNavBar =
            new Dictionary<string, bool> {
                {MainPageKey, true},
                {SubMainPageKey, true},
                {SettingsPageKey, true}
            };

        // Views that use the Red Seperation Line
        public static readonly Dictionary<string, bool> NavigationRedSeparatorMap =
            new Dictionary<string, bool> {
                {MainPageKey, true},
                {SubMainPageKey, true},
                {SettingsPageKey, true},
                {RecipePageKey, true},
                {TextPageKey, true},
                {WebPageKey, true},
                {FeedbackPageKey, true},
                {CookAssistantPageKey, true}
            };

        // The Views that use the Search Bar.
        public static readonly Dictionary<string, bool> SearchBarMap =
            new Dictionary<string, bool> {
                { SubMainPageKey, true }
            };

        public static readonly Dictionary<string, bool> CooktopManagerMap =
            new Dictionary<string, bool>
            {
#if WELCOME_PAGES
                {WelcomePagesViewModel.CooktopManagerIndex, true},
#endif
            };

        // Pages with no displaytimeout.
        public static readonly List<string> DisplayTimeoutDisabled =
            new List<string>
            {
                MainPageKey
            };

        public enum Platform
        {
            Android,
            iOS,
        }

        static ViewModelLocator()
        {
            RegisterViewModels();
        }

        /// <summary>
        /// Registers the view models in SimpleIoc; their services are registered by the start.
        /// </summary>
        public static void RegisterViewModels()
        {
            SimpleIoc.Default.Register<LaunchViewModel>();
            SimpleIoc.Default.Register<RecipeFilterViewModel>();
            SimpleIoc.Default.Register<StartScreenViewModel>();
            SimpleIoc.Default.Register<StartBaseRecipeViewModel>();
            SimpleIoc.Default.Register<StartRecipeViewModel>();
            SimpleIoc.Default.Register<FeedbackViewModel>();
            SimpleIoc.Default.Register<TextViewModel>();
            SimpleIoc.Default.Register<WebViewModel>();
            SimpleIoc.Default.Register<MainMenuViewModel>();
            SimpleIoc.Default.Register<WelcomePagesViewModel>();
            SimpleIoc.Default.Register<SettingsViewModel>();
            SimpleIoc.Default.Register<ServerDialogViewModel>();
            SimpleIoc.Default.Register<CooktopManagerViewModel>();
            SimpleIoc.Default.Register<CooktopSelectorViewModel>();
            SimpleIoc.Default.Register<CooktopDialogViewModel>();
        }

        /// <summary>
        /// The locator the view models and views share.
        /// </summary>
        public static ViewModelLocator Instance { get; } = new ViewModelLocator();

        public StartScreenViewModel StartScreen => SimpleIoc.Default.GetInstance<StartScreenViewModel>();
        public StartBaseRecipeViewModel StartBaseRecipe => SimpleIoc.Default.GetInstance<StartBaseRecipeViewModel>();
        public StartRecipeViewModel StartRecipe => SimpleIoc.Default.GetInstance<StartRecipeViewModel>();
        public SettingsViewModel Settings => SimpleIoc.Default.GetInstance<SettingsViewModel>();
        public MainMenuViewModel MainMenu => SimpleIoc.Default.GetInstance<MainMenuViewModel>();
        public LaunchViewModel Launch => SimpleIoc.Default.GetInstance<LaunchViewModel>();
        public RecipeFilterViewModel RecipeFilter => SimpleIoc.Default.GetInstance<RecipeFilterViewModel>();
        public WelcomePagesViewModel WelcomePages => SimpleIoc.Default.GetInstance<WelcomePagesViewModel>();
        public CooktopManagerViewModel CooktopManager => SimpleIoc.Default.GetInstance<CooktopManagerViewModel>();
        public CooktopSelectorViewModel CooktopSelector => SimpleIoc.Default.GetInstance<CooktopSelectorViewModel>();
        public CooktopDialogViewModel CooktopDialog => SimpleIoc.Default.GetInstance<CooktopDialogViewModel>();
        public FeedbackViewModel Feedback => SimpleIoc.Default.GetInstance<FeedbackViewModel>();
        public TextViewModel Text => SimpleIoc.Default.GetInstance<TextViewModel>();
        public WebViewModel Web => SimpleIoc.Default.GetInstance<WebViewModel>(); 

        public static bool UseDesignTimeData { get; } =
            GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic;

        public static void Cleanup()
        {
            foreach (var viewModel in SimpleIoc.Default.GetAllCreatedInstances<GalaSoft.MvvmLight.ViewModelBase>())
                viewModel.Cleanup();
        }
    }

    #pragma warning restore CS1591
}
