using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.Communication.DuromaticComfort;
using BrileRia.Messages;
using BrileRia.Model;
using BrileRia.Platform.Hob;
using BrileRia.Platform.Services;
using BrileRia.Platform.Thermometer;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.ViewModel;
using BrileRia.ViewModel.MainVM;
using GalaSoft.MvvmLight.Ioc;
using HobController.Communication;
using RecipeDatabaseClient.Filters;
using Xamarin.Forms;

namespace BrileRia.Start
{
    /// <summary>
    /// What the iOS app's start (its AppDelegate) does: the data folder, the repository, the platform services
    /// it hands in, the view models, and the launch.
    /// </summary>
    public static class AppStart
    {
        public const string MainScreen = "Main";
        public const string WelcomePagesScreen = "WelcomePages";
        public const string ConnectionLostScreen = "ConnectionLost";
        public const string NotAuthorizedScreen = "NotAuthorized";
        public const string NoScreen = "None";

        /// <summary>
        /// How long the launch may take before the start gives up waiting for a screen.
        /// </summary>
        public static TimeSpan LaunchTimeout { get; set; } = TimeSpan.FromSeconds(60);

        /// <summary>
        /// The screen the launch opened, with the message or the recipes it shows.
        /// </summary>
        public class Screen
        {
            public string Name { get; set; }

            public string Message { get; set; }

            public List<RecipeDatabaseClient.Models.Recipe> Recipes { get; set; } = new List<RecipeDatabaseClient.Models.Recipe>();
        }

        private static readonly object Subscriber = new object();

        /// <summary>
        /// Chooses the data folder and initializes the repository on it.
        /// </summary>
        public static void InitData(string dataFolder)
        {
            Xamarin.Essentials.FileSystem.AppDataDirectory = dataFolder;
            Repository.Init(dataFolder);
        }

        /// <summary>
        /// Registers what the iOS app hands in (platform services), then the view models through ViewModelLocator.
        /// </summary>
        public static void Register(string serverUrl)
        {
            var dispatcher = DependencyService.Get<IMainThreadDispatcherService>() ?? new MainThreadDispatcherService();
            DependencyService.Register<IMainThreadDispatcherService>(dispatcher);
            DependencyService.Register<IRestService>(new RestService(serverUrl));
            var navigation = new NavigationService();
            DependencyService.Register<INavigationService>(navigation);
            DependencyService.Register<IAppCenterAnalyticsService>(new iOS.Services.AppCenterAnalyticsService());
            var system = new SystemService();
            DependencyService.Register<ISystemService>(system);
            var hob = DependencyService.Get<IHobService>() as SimulatedHobService ?? new SimulatedHobService();
            DependencyService.Register<IHobService>(hob);
            DependencyService.Register<IDuromaticComfortService>(DependencyService.Get<IDuromaticComfortService>() ?? new DuromaticComfortService(hob));
            DependencyService.Register<ILocalNotificationService>(new LocalNotificationService());
            DependencyService.Register<IAudioService>(new AudioService());
            DependencyService.Register<IBackgroundTaskService>(new BackgroundTaskService());
            DependencyService.Register<IVideoService>(new VideoService());
            DependencyService.Register<TimeProvider>(TimeProvider.System);

            ViewModelLocator.Cleanup();
            SimpleIoc.Default.Reset();
            SimpleIoc.Default.Register<IMainThreadDispatcherService>(() => dispatcher);
            SimpleIoc.Default.Register<IRestService>(() => DependencyService.Get<IRestService>());
            SimpleIoc.Default.Register<INavigationService>(() => navigation);
            SimpleIoc.Default.Register<ISystemService>(() => system);
            SimpleIoc.Default.Register<IFirebaseAnalyticsService>(() => new FirebaseAnalyticsService());
            DependencyService.Register<Views.Dialogs.IDialog>(new Platform.Views.Dialog());
            ViewModelLocator.RegisterViewModels();
        }

        /// <summary>
        /// Opens the screen, as the app's start does for the launch and after the welcome pages.
        /// </summary>
        private static void Open(INavigationService navigation, TaskCompletionSource<Screen> opened, string screen)
        {
            navigation.NavigateTo(screen == MainScreen ? ViewModelLocator.MainPageKey : screen);
            opened.TrySetResult(new Screen { Name = screen });
        }

        /// <summary>
        /// Launches as the app does and returns the screen that opened: the welcome pages on a first start,
        /// else the main screen with its first page of recipes; or the message of a lost or refused connection.
        /// </summary>
        public static async Task<Screen> LaunchAsync(string dataFolder, string serverUrl)
        {
            InitData(dataFolder);
            Register(serverUrl);

            var opened = new TaskCompletionSource<Screen>(TaskCreationOptions.RunContinuationsAsynchronously);
            // only the messages of this launch's rest service: an earlier one may still be retrying
            var restService = (RestService)DependencyService.Get<IRestService>();
            MessagingCenter.Subscribe<RestService>(Subscriber, SendMessages.ConnectionLost,
                sender => opened.TrySetResult(new Screen { Name = ConnectionLostScreen }), restService);
            MessagingCenter.Subscribe<RestService, string>(Subscriber, SendMessages.NotAuthorized,
                (sender, message) => opened.TrySetResult(new Screen { Name = NotAuthorizedScreen, Message = message }), restService);
            try
            {
                var navigation = SimpleIoc.Default.GetInstance<INavigationService>();
                ViewModelLocator.Instance.Settings.RestartWelcomePages = () =>
                {
                    Repository.Instance.WelcomePages.Visited = false;
                    navigation.NavigateTo(WelcomePagesScreen);
                };
                SimpleIoc.Default.GetInstance<LaunchViewModel>().InitializeRestClient(
                    () => Open(navigation, opened, MainScreen),
                    () => Open(navigation, opened, WelcomePagesScreen));
                if (await Task.WhenAny(opened.Task, Task.Delay(LaunchTimeout)) != opened.Task)
                    return new Screen { Name = NoScreen };
                var screen = await opened.Task;

                if (screen.Name == MainScreen)
                {
                    using (var loader = new RecipeLoader())
                    {
                        await loader.LoadRecipesAsync(new BaseFilter(), RecipeLoader.DefaultPageSize);
                        screen.Recipes = loader.Recipes.ToList();
                    }
                }
                return screen;
            }
            finally
            {
                MessagingCenter.Unsubscribe<RestService>(Subscriber, SendMessages.ConnectionLost);
                MessagingCenter.Unsubscribe<RestService, string>(Subscriber, SendMessages.NotAuthorized);
            }
        }
    }
}
