namespace BrileRia.ViewModel.CookAssistantVM
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using BrileRia.Core.CookAssistant;
    using BrileRia.Core.CookAssistant.Assistants;
    using BrileRia.I18n;
    using BrileRia.Services;
    using BrileRia.ViewModel.MainVM;
    using BrileRia.ViewModel.RecipeVM;
    using BrileRia.Views.Controls;
    using RecipeDatabaseClient.Models;
    using GalaSoft.MvvmLight.Ioc;
    using Xamarin.Forms;

    public class CookAssistantViewModel : BaseViewModel
    {
        private readonly StartScreenViewModel _startScreenViewModel;
        private readonly RecipeViewModel _recipeViewModel;
        private readonly IRestService _restService;
        private readonly IMainThreadDispatcherService _mainThreadDispatcherService;
        private readonly IVideoService _videoService;
        private Action _logAction;

        public override string PageKey => "CookAssistantVM";
#if FRAMEWORK_CONSTANTS // the other app's title and images
        public override I18nString PageTitle => FrameworkConstants.CookAssistantPageTitle;
        public Uri BackgroundBigImageUrl => FrameworkConstants.CookAssistantBackgroundBigImageUrl;
#endif

        public Assistant Assistant { get; private set; }

        public I18nString Title => I18nString.GetInstance().Get("Assistent", "Assistant");

        public CookAssistantViewModel(StartScreenViewModel start, RecipeViewModel recipeViewModel,
                                      IRestService restService, IMainThreadDispatcherService mainThreadDispatcherService,
                                      IVideoService videoService)
        {
            _startScreenViewModel = start;
            _recipeViewModel = recipeViewModel;
            _restService = restService;
            _mainThreadDispatcherService = mainThreadDispatcherService;
            _videoService = videoService;
        }

        /// <summary>
        /// The view model of the assistant's page for the recipe page shown last, with the registered services,
        /// initialized with the assistant.
        /// </summary>
        public static CookAssistantViewModel Create(Assistant assistant)
        {
            var start = SimpleIoc.Default.GetInstance<StartScreenViewModel>();
            var viewModel = new CookAssistantViewModel(start, start.RecipeViewModelStack.LastOrDefault(), SimpleIoc.Default.GetInstance<IRestService>(),
                                                       SimpleIoc.Default.GetInstance<IMainThreadDispatcherService>(), DependencyService.Get<IVideoService>());
            viewModel.Init(assistant);
            return viewModel;
        }

        public void Init(Assistant assistant)
        {
            this.Assistant = assistant;
            OnAssistantLoaded(assistant.NewPresenter());
            _logAction = () =>
            {
                if (!_recipeViewModel.AnalyticsStepViewLogged)
                {
                    _recipeViewModel.AnalyticsStepViewLogged = true;
                }
            };
        }

        public void OnAssistantLoaded(IPresenter presenter)
        {
            Assistant.Presenter = presenter;
            ViewButtonSectionController viewButtonSectionController = _recipeViewModel.ViewAssistantButtonSectionController;
            viewButtonSectionController.UpperButton.Config.IsEnabled = Assistant.Presenter.UpperButtonIsEnabled;
            viewButtonSectionController.LowerButton.Config.IsEnabled = Assistant.Presenter.LowerButtonIsEnabled;
            viewButtonSectionController.StopButton.Config.IsEnabled = Assistant.Presenter.StopButtonIsEnabled;
            _recipeViewModel.AssistantElegible = true;
        }

        public void OnAssistantVisibilityChanged(bool visible)
        {
            if (visible is false)
            {
                _recipeViewModel.AssistantElegible = false;
            }
        }

        public void OnUpperButtonClicked()
        {
            Assistant.Presenter.UpperButtonClicked();
            _logAction();
        }

        public void OnLowerButtonClicked()
        {
            Assistant.Presenter.LowerButtonClicked();
            _logAction();
        }

        public void OnStopButtonClicked()
        {
            Assistant.Presenter.StopButtonClicked();
            _recipeViewModel.ViewAssistantButtonSectionController.StopButton.Config.IsEnabled = false;
            _logAction();
        }

        public void OnInformationIconClicked()
        {
            _recipeViewModel.AssistantInformationModalEnabled = true;
            _logAction();
        }

        public void OnTitleClicked()
        {
            // Load first relevant video when the assistant title is clicked
            LoadFirstRelevantVideo();
        }

        private void LoadFirstRelevantVideo()
        {
            // Get videos from the cookware/recipe page
            _ = _restService.GetVideoStartsWithLatestVersionAsync("CookAssistant", "en_GB", "Exception", 1, 1).
                            ContinueWith(async t =>
                            {
                                IOrderedEnumerable<Video> video = from v in t.Result.Results
                                                                  orderby v.Version descending
                                                                  select v;
                                if (video.Any())
                                {
                                    await _videoService.DownloadVideo(video.First(), new DownloadVideoContext(false, true, false), (status) => { }).ConfigureAwait(true);
                                }
                                else
                                {
                                    // Show notification that there is no video available
                                    _mainThreadDispatcherService.BeginInvokeOnMainThread(async () => await _recipeViewModel.NavigationService.ServeMessage(
                                        new[] { I18nString.GetInstance().Get("NoVideosAvailableForAssistantInfo", "There is no video for the assistant.") }, new[] { I18nString.GetInstance().StringForKey("ok_button", "OK") },
                                        Views.Dialogs.DialogType.Error, closable: true));
                                }
                            });
        }
    }
}
