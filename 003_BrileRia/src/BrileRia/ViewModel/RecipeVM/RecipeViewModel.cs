using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Messages;
using static BrileRia.Messages.RestClientMessage;
using BrileRia.Services;
using BrileRia.ViewModel.MainVM;
using BrileRia.Views.Components;
using BrileRia.Views.Dialogs;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using Microsoft.AppCenter.Analytics;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Extensions;
using RecipeDatabaseClient.Models;
using RecipeDatabaseClient.RecipePresentation;
using RecipeDatabaseClient.Storage.Settings;
#if OTHER_APP_VIEWS
using ComfortControl.Comfort;
#endif
using ComfortControl.Views;
#if OTHER_PARAMETER_TYPES
using DateParameter = RecipeDatabaseClient.Cooking.Parameters.Builder.DateParameter;
using String = RecipeDatabaseClient.Cooking.Parameters.Builder.String;
#endif
using BrileRia.Core.CookAssistant.Assistants.States;
using BrileRia.I18n;

namespace BrileRia.ViewModel.RecipeVM
{
    /// <summary>
    ///     ViewModel for <see cref="DetailView"/>
    ///     Provides an instance of the <see cref="BaseRecipeViewModel"/> and starts the cook assistant for the displayed recipe.
    /// </summary>
    public partial class RecipeViewModel : BaseViewModel
    {
        private const int PersonsMax = 10;
        private const int PersonsMin = 2;
        private readonly IRestService _restService;
        private readonly INavigationService _navigationService;
        private readonly ISystemService _systemService;
        private readonly IMainThreadDispatcherService _mainThreadDispatcher;
        private readonly StartScreenViewModel _startScreenViewModel;
        private readonly ILocalNotificationService _localNotificationService;
        private readonly TranslationProvider _categoryTitleProvider;
        private readonly ConcurrentQueue<Action> _queuedUIActions;

        private bool _isLoadingRecipeDetail;
        private bool _viewsLoaded;
        private bool _willBeDisposed;
        private CookwareChooserHandler _cookwareChooserHandler;
        private ICookwareChooser _cookwareChooser;
        private IImageBar _durationImageBar;
        private IImageBar _difficultyImageBar;
        private ICuttingStyleRow _selectedCuttingStyleRow;
        private Recipe _recipe;
        private BaseRecipeViewModel _baseRecipeViewModel;
        private bool _cookSetupLoaded;
        private string _subTitle;
        private RecipeDetail _recipeDetail;
        private RecipeEntity _recipeEntity;
        private bool _recipeDetailIsLoading;
        private bool _recipeDetailViewIsBuilding;
        private string _recipeTitle;
        private CollectionRecipe _collection;
        private bool _progressLayerVisible;
        private int _lastSelectedPersonsAmount;

        /// <summary>
        ///     Cookware list the recipe is filtered with.
        /// </summary>
        private List<Cookware> _currentCookwareFilter { get; } = new List<Cookware>();

        /// <summary>
        ///     Page key. Must be unique. Used in the <see cref="NavigationService"/> to navigate between views
        /// </summary>
        public override string PageKey { get; }
            = ViewModelLocator.RecipePageKey;

        /// <summary>
        ///     Recipe previously used in <see cref="Init"/> 
        /// </summary>
        public Recipe Recipe
        {
            get => _recipe;
            private set => OptionallySetAndExecute(ref _recipe, value, RecipeLoaded);
        }

#if OTHER_APP_DEFAULTS
        /// <summary>
        ///     Cookware list which contains all available cookwares.
        /// </summary>
        public List<Cookware> AllCookwares
            => App.CookingDefaults.CookwareEntries.Select(s => s.Cookware).ToList();
#endif

        /// <summary>
        ///     Indicates if the cutting style selector is shown in the <see cref="DetailView"/>.
        /// </summary>
        public bool CuttingStyleSelectorVisible { get; private set; }

        /// <summary>
        ///     Returns the SubTitle of the Recipe. Currently used as SubTitle of <see cref="DetailView"/> 
        /// </summary>
        public string SubTitle
        {
            get => _subTitle;
            private set => Set(ref _subTitle, value);
        }

        /// <summary>
        ///     Returns a string to build the EnoughFor-Text. Used in the <see cref="DetailView"/>
        /// </summary>
        public string EnoughForText { get; }
            = I18nString.GetInstance().StringForKey("EnoughFor", "Enough\nfor").Replace(@"\n", "\n");

        /// <summary>
        ///     Returns a string to build the Persons-Text. Used in the <see cref="DetailView"/>
        /// </summary>
        public string PersonsText { get; }
            = I18nString.GetInstance().StringForKey("Persons", "Persons").Replace(@"\n", "\n");

        /// <summary>
        ///     Returns a string of recipe difficulty. Used in the <see cref="DetailView"/>
        /// </summary>
        public string Difficulty { get; } = I18nString.GetInstance().StringForKey("Difficulty", "Difficulty") + ":";

        /// <summary>
        ///     Returns a string of the recipe duration (The legacy part of the recipe which is WITHOUT Duration element). Used in the <see cref="DetailView"/>
        /// </summary>
        public string Duration { get; } = I18nString.GetInstance().StringForKey("Duration", "Duration") + ":";
        
        /// <summary>
        ///     Returns the index of the ':' in the localized duration text.
        /// </summary>
        public int DurationIndex { get; } = I18nString.GetInstance().StringForKey("Duration", "Duration").IndexOf(':');

        /// <summary>
        ///     Returns a string of "NutritionalValues". Used in <see cref="DetailView"/>.
        /// </summary>
        public string NutritionalValue { get; } = I18nString.GetInstance().StringForKey("NutritionalValue", "Nutritional value") + ":";

        
        /// <summary>
        ///     Returns a string of "Per person". Used in <see cref="DetailView"/>.
        /// </summary>
        public string PerPerson { get; } = I18nString.GetInstance().StringForKey("PerPerson", "Per person") + ":";

        
        /// <summary>
        ///     Returns a string "Ingredients nutrition". Used in <see cref="DetailView"/>.
        /// </summary>
        public string IngredientsNutrition { get; } = I18nString.GetInstance().StringForKey("IngredientsNutrition", "Ingredients nutrition") + ":";
        
        /// <summary>
        ///     Returns a string "Carbohydrates:". Used in <see cref="DetailView"/>.
        /// </summary>
        public string Carbohydrates { get; } = I18nString.GetInstance().StringForKey("Carbohydrates", "Carbohydrates") + ":";

        /// <summary>
        ///     Returns a string "Sugars:". Used in <see cref="DetailView"/>.
        /// </summary>
        public string ThereofSugar { get; } = I18nString.GetInstance().StringForKey("ThereofSugar", "Thereof sugar") + ":";

        /// <summary>
        ///     Returns a string "Fat:". Used in <see cref="DetailView"/>.
        /// </summary>
        public string Fat { get; } = I18nString.GetInstance().StringForKey("Fat", "Fat") + ":";

        /// <summary>
        ///     Returns a string "Protein:". Used in <see cref="DetailView"/>.
        /// </summary>
        public string Protein { get; } = I18nString.GetInstance().StringForKey("Protein", "Protein") + ":";

        /// <summary>
        ///     Returns a string "Allergens:". Used in <see cref="DetailView"/>.
        /// </summary>
        public string Allergens { get; } = I18nString.GetInstance().StringForKey("Allergens", "Allergens") + ":";

        /// <summary>
        ///     Returns a string "Do you have suggestion (button next to the recipe)"
        /// </summary>
        public string FeedbackButtonTitel { get; } = I18nString.GetInstance().StringForKey("Feedback", "Feedback");

        /// <summary>
        //      Defines the selected Cookware of the actual recipe. The Cookware selection takes place in the Cookware selection dialog.
        /// </summary>
        public Cookware SelectedCookware
        {
            set
            {
                if (SetFoodForCookwareIfMatches(value)) // Check if the selected cookware matches the cookware of the opened recipe
                {
                    SelectedCookwareChangeEvent();
                    _cookwareChooser.DisplayedValue = value.Text;
                }
            }
        }

        /// <summary>
        ///     Detail of the recipe used in <see cref="Init"/>. Used in <see cref="DetailView"/> to display the recipe text with parameters.
        /// </summary>
        public RecipeDetail RecipeDetail
        {
            get => _recipeDetail;
            set => OptionallySetAndExecute(ref _recipeDetail, value, RecipeDetailLoaded);
        }

        public RecipeEntity RecipeEntity
        {
            get => _recipeEntity;
            set => OptionallySetAndExecute(ref _recipeEntity, value, RecipeEntityLoaded);
        }

        /// <summary>
        ///     Keeps track of the recipe detail loading for <see cref="DetailView"/>.
        /// </summary>
        public bool RecipeDetailIsLoading
        {
            get => _recipeDetailIsLoading;
            set => Set(ref _recipeDetailIsLoading, value);
        }

        /// <summary>
        ///     
        ///     Keeps track of the recipe text build for <see cref="DetailView"/>. This process normally is different to the loading since there will be selected cookwares and other stuff involved.
        /// </summary>
        public bool RecipeDetailViewIsBuilding
        {
            get => _recipeDetailViewIsBuilding;
            set => Set(ref _recipeDetailViewIsBuilding, value);
        }

        /// <summary>
        ///     Title of the <see cref="Recipe"/>. Used as Title in <see cref="DetailView"/>.
        /// </summary>
        public string RecipeTitle
        {
            get => _recipeTitle;
            set => Set(ref _recipeTitle, value);
        }

        /// <summary>
        ///     Defines the section collection of <see cref="RecipeDetail"/>.
        /// </summary>
        public CollectionRecipe Collection
        {
            get => _collection;
            set => OptionallySetAndExecute(ref _collection, value);

        }

        /// <summary>
        ///     BaseRecipeViewModel of the <see cref="Recipe"/> used in <see cref="Init"/>.
        /// </summary>
        public BaseRecipeViewModel BaseRecipeViewModel
        {
            get => _baseRecipeViewModel;
            set => OptionallySetAndExecute(ref _baseRecipeViewModel, value, RecipeLoaded);
        }

        /// <summary>
        /// Defines the selected CookSetupBase-Recipe. Loads the recipe detail and sets the <see cref="RecipeTitle"/> and <see cref="SubTitle"/>. 
        /// Used in <see cref="DetailView"/> when a CuttingStyle is selected via selector or via <see cref="FavoritesView"/>. 
        /// </summary>
        public CookSetupBaseRecipe SelectedCookSetupBaseRecipe
        {
            set
            {
                if (value != null)
                {
                    _cookSetupLoaded = false;
                    RecipeDetailIsLoading = true;
                    LoadRecipeDetail(value.Recipe, LastSelectedPersonsAmount);

                    OptionallySetAndExecute(ref _cookSetupLoaded, true, () =>
                    {
                        // Setting Recipe Title and SubTitle
                        RecipeTitle = value.RecipePartEntity.RecipePart;
                        SubTitle = value.RecipePartEntity.CategoryLabel;


                        if (_cookwareChooserHandler.CookwareChooserVisible == false) // Default Cookware of the new cookbasesetup
                        {
                            var defaultCookware = value.Cookware;
                            if (defaultCookware != null)
                            {
                                SelectedCookware = defaultCookware;
                                _cookwareChooser.DisplayedValue = defaultCookware.Text;
                            }
                        }
                    });
                }
            }
        }
        
        /// <summary>
        ///     Used to quickly prohibit recipe changes. 
        /// </summary>
        public bool ProgressLayerVisible
        {
            set => OptionallySetAndExecute(ref _progressLayerVisible, value);
        }

        /// <summary>
        ///     Returns if the displayed <see cref="Recipe"/> is favorite. Used ofr the favorite button in <see cref="DetailView"/>.
        /// </summary>
        public bool IsFavorite { get; private set; }

        /// <summary>
        ///     Returns the selected value of the "number of persons", prompted through the <see cref="NumberOfPersonsDialog"/> or set by the settings of the recipe. Also used in <see cref="FavoritesView"/>.
        /// </summary>
        public int LastSelectedPersonsAmount
        {
            get => _lastSelectedPersonsAmount;
            set => OptionallySetAndExecute(ref _lastSelectedPersonsAmount, value);
        }

        /// <summary>
        ///     Keeps track of the vertical scroll position of the <see cref="DetailView"/> scroll view. This value is used as target if the vc is re-shown.
        /// </summary>
        public int ScrollPositionY;

        public RecipeViewModel(IRestService restService, INavigationService navigationService, StartScreenViewModel startScreenViewModel,
            ISystemService systemService, IMainThreadDispatcherService dispatcherService, ILocalNotificationService notificationService)
        {
            _restService = restService;
            _navigationService = navigationService;
            _startScreenViewModel = startScreenViewModel;
            _systemService = systemService;
            _mainThreadDispatcher = dispatcherService;
            _localNotificationService = notificationService;
            MessengerInstance.Register<RecipeDownload>(this, HandleRecipeDownloadAction);
            // This event is unregistered when the ViewModel is disposed (see Cleanup())
            _navigationService.NavigateToEvent += OnNavigateTo;
            _categoryTitleProvider = new TranslationProvider();
            _queuedUIActions = new ConcurrentQueue<Action>();
        }

        /// <summary>
        ///     Called each time the <see cref="DetailView"/> is shown. Finishes loading when the view is dispalyed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNavigateTo(object sender, NavigationEventArgs e)
        {
            if (e.UpcomingPage?.PageKey != PageKey || _viewsLoaded == false) return;

            // Run the queued actions
            while (_queuedUIActions.Count > 0)
            {
                if (_queuedUIActions.TryDequeue(out var action))
                {
                    action();
                }
            }
        }

        public override void Cleanup()
        {
            _willBeDisposed = true;
            _navigationService.NavigateToEvent -= OnNavigateTo;
            _cookwareChooserHandler?.Cleanup();
            base.Cleanup();
        }

        /// <summary>
        ///     Called in the constructor of <see cref="DetailView"/>.
        ///     Sets the recipe to display.
        /// </summary>
        /// <param name="currentCookwareFilter"></param>
        /// <param name="recipe"></param>
        public void Init(List<Cookware> currentCookwareFilter, Recipe recipe)
        {
            SetRecipe(recipe);
        }

        /// <summary>
        /// Called in the constructor of <see cref="DetailView"/>.
        /// Views the different Selectors and the Bars of <see cref="DetailView"/> and sets the visibility of the Utensil selector. Also initializes the Persons and the duration bar.
        /// </summary>
        /// <param name="chooser"></param>
        /// <param name="difficulty"></param>
        /// <param name="duration"></param>
        public void InitViews(ICookwareChooser chooser, IImageBar difficulty = null, IImageBar duration = null)
        {
            _durationImageBar = duration;
            _cookwareChooser = chooser;
            _cookwareChooserHandler = new CookwareChooserHandler(chooser, this, _currentCookwareFilter);
            _difficultyImageBar = difficulty;
#if OTHER_APP_VIEWS
            if (chooser is View v)
            {
                chooser.VisibilityChanged += v.CookwareSelectionChanged;
            }
#endif
        }

        /// <summary>
        /// Called in the constructor of <see cref="DetailView"/> after the <see cref="Init"/> and <see cref="InitViews"/> are done.
        /// Sets the <see cref="_viewsLoaded"/> flag and tries loading the Recipe.
        /// </summary>
        public void OnViewLoaded()
        {
            _viewsLoaded = true;
            RecipeLoaded();
        }

        /// <summary>
        ///     Called in <see cref="Recipe"/> setter to check if all views are set. Executes the remaining loadin command is so.
        /// </summary>
        private void RecipeLoaded()
        {
            if (Recipe != null)
            {
                ExecuteOrAddToQueue(LoadDurationImageBar);
            }
        }

        /// <summary>
        ///     Handles the <see cref="IsFavorite"/> state.
        /// </summary>
        public void ToggleFavorite()
        {
            IsFavorite = IsFavorite ? !Repository.Instance.UnmarkRecipeAsFavorite(Recipe.Id.ToString()) : Repository.Instance.MarkRecipeAsFavorite(Recipe.Id.ToString());
        }

        /// <summary>
        ///     Indicates if the current number of persons can be decremented. Used in <see cref="DetailView"/> to set the Persons-Minus-Button <see cref="RelayCommand"/> as executable or not.
        ///     <para>Executed in <see cref="OnDecrementPersonsClicked"/></para>
        /// </summary>
        public bool CanDecrementPersons => LastSelectedPersonsAmount > PersonsMin;

        /// <summary>
        ///     Initiates the Persons+Button. Used in <see cref="DetailView"/> as <see cref="ICommand"/> loads the recipe detail with one additional person via <see cref="LoadRecipeDetail"/>
        /// </summary>
        public void OnIncrementPersonsClicked()
        {
            if (LastSelectedPersonsAmount < PersonsMax)
            {
                LoadRecipeDetail(RecipeDetail.Recipe, LastSelectedPersonsAmount + 1);
            }
        }

        /// <summary>
        ///     Initiates the Persons-Button. Used in <see cref="DetailView"/> as <see cref="ICommand"/> loads the recipe detail with one person less via <see cref="LoadRecipeDetail"/>
        /// </summary>
        public void OnDecrementPersonsClicked()
        {
            if (CanDecrementPersons)
            {
                LoadRecipeDetail(RecipeDetail.Recipe, LastSelectedPersonsAmount - 1);
            }
        }

        /// <summary>
        ///     Called in <see cref="DetailView"/> if the <see cref="ICuttingStyleRow"/> is selected.
        ///     Sets the state of the row and selects the given setup.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="setup"></param>
        public void OnCuttingStyleRowSelected(ICuttingStyleRow row, CookSetupBaseRecipe setup)
        {
            SetRowState(row);
            _selectedCuttingStyleRow = row;
            SelectedCookSetupBaseRecipe = setup;
        }

        /// <summary>
        ///     Sets the given row as the selected cutting style row and optionally updates its state.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="state"></param>
        public void SetActualCuttingStyleRow(ICuttingStyleRow row, bool state)
        {
            if (row != null)
            {
                SetWithoutRun(ref _selectedCuttingStyleRow, row, nameof(_selectedCuttingStyleRow));
                if (state)
                {
                    SetRowState(row);
                }
            }
        }

        /// <summary>
        /// If an <see cref="Info"/> object is part of <see cref="Recipe.Sections"/>, the <see cref="DetailView"/> is navigated to <see cref="CompleteInformationView"/>. 
        /// </summary>
        public void OnInfoButtonClicked()
        {
            if (Recipe != null)
            {
#if OTHER_RECIPE_MODEL
                var collection = Recipe.Sections.OfType<Info>();
                if (collection.Any())
                {
                    NavigationService.NavigateToWithData(
                        nameof(CompleteInformationView),
                        collection.First(),
                        p => p?.IsInitialized ?? false
                    );
                }
#endif
            }
        }

        /// <summary>
        ///     Navigates to the <see cref="FeedbackView"/> on a recipe
        /// </summary>
        public void OnRecipeFeedback()
        {
            Recipe recipe;
            if (Recipe != null && Recipe.Id != Guid.Empty)
            {
                recipe = Recipe;
            }
            else
            {
                recipe = RecipeDetail.Recipe;
            }
            ViewModelLocator.Instance.Feedback.Recipe = recipe;
            ViewModelLocator.Instance.Feedback.RecipeEntity = RecipeEntity;
            _navigationService.NavigateTo(ViewModelLocator.FeedbackPageKey, recipe);
        }

        /// <summary>
        /// If an <see cref="BasicArticle"/> is the <see cref="ICommand"/> object of the ComponentView (Currently <see cref="But"/>, <see cref="CuttingStyle"/>,<see cref="Ingredient"/>,<see cref="Parameter"/> or <see cref="Topic"/>). The entry is then navigated to <see cref="EntryView"/>, where the further functionality is implemented. Ends otherwise.
        /// </summary>
        /// <param name="entry"></param>
        public void OnSectionEntryClicked(ISectionEntry entry)
        {
            _navigationService.NavigateTo("EntryView", entry);

            switch (entry)
            {
                case Parameter par:
#if OTHER_PARAMETER_TYPES
                    if (par.Data.Any())
#endif
                    {
                        Task.Run(() =>
                        {
                            var recipeParameters = new List<RecipeDatabaseClient.Cooking.Parameters.Builder.AbstractParameter>();
#if OTHER_PARAMETER_TYPES
                            var parameterInfos = new List<ParameterInfo>();

                            // Calculate parameter for all settigns of the parameter (in the recipe)
                            foreach (var data in par.Data)
                            {
                                var parameterBuilder = ParameterBuilder.Instance;
                                parameterBuilder = parameterBuilder.GetParameter(data)
                                    .InSection(data.SectionName);
                                switch (par.ParameterType)
                                {
                                    case ParameterType.Date:
                                        break;
                                    case ParameterType.DateTime:
                                        // Given time has also to be added to the DateTime 
                                        if (DateTime.TryParseExact(data.Content, "yyyy-M-d-H-m", CultureInfo.InvariantCulture, DateTimeStyles.None, out var time))
                                        {
                                            parameterBuilder.SetValue(time);
                                        }
                                        break;
                                    case ParameterType.Number:
                                        parameterBuilder = parameterBuilder.SetValue((float)data.ContentID);
                                        break;
                                    case ParameterType.String:
                                    case ParameterType.Description:
                                        parameterBuilder = parameterBuilder.SetValue(data.Content);
                                        break;
                                    case ParameterType.Bool:
                                        if (int.TryParse(data.Content, out var selected) && selected >= 0 && selected < 2)
                                        {
                                            var value = new RecipeDatabaseClient.Cooking.Parameters.Bool((ParameterType)selected);
                                            parameterBuilder = ParameterBuilder.Instance.GetParameter(data)
                                                .InSection(data.SectionName)
                                                .SetParameter(par.Title, value.DetailText); // Set the value of the parameter to the content string of the switch state.
                                        }
                                        break;
                                }
                                recipeParameters.Add(parameterBuilder.Register().Build());
                            }
#else
                            recipeParameters.Add(new ParameterBuilder().GetParameter(par));
#endif
                            // As soon as this Run Task completed, the entry view will contain all parameters. Since this View is shown already, the parameter will not show up.

                            _mainThreadDispatcher.BeginInvokeOnMainThread(() =>
                            {
#if OTHER_PARAMETER_TYPES
                                var dataList = new List<Data>();
                                for (var i = 0; i < recipeParameters.Count; i++)
                                {
                                    var recipeParameter = recipeParameters[i];
                                    if (recipeParameter == null) continue;
                                    var parameterInfo = par.ParameterType == ParameterType.Bool
                                        ? new ParameterInfo(recipeParameter, par.Title)
                                        : new ParameterInfo(recipeParameter);
                                    parameterInfos.Add(parameterInfo);

                                    dataList.Add(par.Data[i]);
                                }

                                par.Data = dataList;
                                par.ParameterInfo = parameterInfos;
                                NavigationService.NavigateToWithData(
                                    nameof(ParameterEntryView),
                                    par,
                                    p => p?.IsInitialized ?? false
                                );
#else
                                if (recipeParameters[0] != null)
                                {
                                    _navigationService.NavigateTo("ParameterEntryView", par);
                                }
#endif
                            });
                        });
                    }
                    break;
            }
        }

        /// <summary>
        ///     Requests the filling amount or the start cooking (dependent on the Scenario and the amount of possible fillings)
        /// </summary>
        /// <param name="scenario"></param>
#if OTHER_APP_DIALOGS
        private void RequestFillingAmount(CookControllerScenario scenario, Pot selectedPot, TimeSpan? cooktime = null)
        {
            Analytics.TrackEvent("View.Detail:AddFoodDialog");

            // v Get the possible FillingAmounts, get them from the runtime Parameters and get their translation strings v
            var fillings = scenario.GetPossibleFillings()
                .Select(d =>
                    new KeyValuePair<DiscreteFillingAmount, string>(d, d.GetTranslationString())
                ).ToList();

            // v Just start cooking if there is no selection within the set of FillingAmount possibilities
            if (fillings.Count == 0)
            {
                LoadAssistant(scenario, selectedPot, cooktime);
                return;
            }

            var pots = scenario.Cookware.SettingsForDisplay();

            var dialog = new AddFoodMultipleUtensilsDialog(
                _categoryTitleProvider,
                fillings.Select(i => i.Value).ToList(),
                pots,
                scenario.Cookware.GetPlural(),
                _startScreenViewModel.potIndex
            );

            dialog.OnConfirmation += selected =>
            {
                if (selected != -1)
                {
                    _startScreenViewModel.potIndex = selected;
                    _startScreenViewModel.potsSettingsChanged = true;
                    LoadAssistant(scenario, pots[selected], cooktime);
                }
            };

            dialog.OnDismissal += () => { _currentCookwareFilter.Clear(); };

            dialog.OnDismissal += dialog.Cleanup;
            dialog.OnConfirmation += dialog.Cleanup;

            dialog.Show();
        }
#endif

        /// <summary>
        /// Starts the assistant linked to the given scenario with the given pot and the active recipe model/keys.
        /// </summary>
        /// <param name="scenario"></param>
        /// <param name="selectedPot"></param>
        /// <param name="cooktime"></param>
#if OTHER_APP_POTS
        private async void LoadAssistant(AbstractScenario scenario, Pot selectedPot = null, TimeSpan? cooktime = null)
        {
            var desiredFirstPotLiters = 4f;

            // check if water needed as a second pot
            var potsSettings = new Pots(Settings.potsJson);
            if (cooktime == null && selectedPot == null && potsSettings.settingsCollection.Count > 0)
            {
                var cookware = (scenario as CookControllerScenario).Cookware;
                var variation = null as CookwareVariation;
                if (cookware.CookwareVariations.Count > 0)
                {
                    var activeVariation = cookware.ActualCookwareVariation;
                    variation = activeVariation.CookwareLid;
                }

                selectedPot = await potsSettings.GetForProceeding(cookware, variation);
            }

            if (scenario is RecipeScenario recipeScenario && recipeScenario.IsWaterNeeded && selectedPot?.Liters > desiredFirstPotLiters)
            {
                // Fit the recipe to the first pot

                var trunkatedRecipeModel = recipeScenario.Recipe;
                var initialScale = ScaleFactor(selectedPot.Liters, desiredFirstPotLiters);
                trunkatedRecipeModel = trunkatedRecipeModel.Scale(initialScale);
                recipeScenario = recipeScenario.CreateCopy(trunkatedRecipeModel);
                selectedPot.Liters = desiredFirstPotLiters;

                var recipeModel = recipeScenario.Recipe;

                // Prepare the second pot

                var waterScenario = new DefaultScenario(App.CookingDefaults.waterCookwareSmall, App.CookingDefaults.waterFillingAmount);
                var scaling = BaseRecipeViewModel.Scaling;
                var defaultSecondPot = await potsSettings.GetForWaterAddition() ??
                                       new Pot(Pot.CurrentExternalId, 3, null);

                // Prepare magic number for proper pot matching

                const int energyWhenFullyLoadedInGPerSecond = 100;
                const int onePotLitersCapacity = 3;
                const int twoPotsLitersCapacity = 6;
                const int threePotsLitersCapacity = 9;
                const int fourPotsLitersCapacity = 12;
                const int energyRequirementWhenFlatInGPerS = 66;
                const int energyRequirementWhenOverhangInGPerS = 66;

                var magicNumber = defaultSecondPot.Liters == onePotLitersCapacity
                    ? energyWhenFullyLoadedInGPerSecond
                    : defaultSecondPot.Liters == twoPotsLitersCapacity
                        ? energyWhenFullyLoadedInGPerSecond
                        : defaultSecondPot.Liters == threePotsLitersCapacity
                            ? energyRequirementWhenFlatInGPerS
                            : defaultSecondPot.Liters == fourPotsLitersCapacity
                                ? energyRequirementWhenOverhangInGPerS
                                : 0;

                (defaultSecondPot.WaterAmount, defaultSecondPot.TargetTemperature) =
                    scaling.CalculateWaterAmount(
                        magicNumber,
                        recipeModel.MaximumWaterHeatingDuration,
                        recipeModel.RatioScale
                    );

                DoLoadAssistant(
                    new MultipleScenarioCookAssistant(
                        recipeScenario,
                        scenario,
                        selectedPot,
                        new Tuple<CookControllerScenario, Pot>(waterScenario, defaultSecondPot),
                        cooktime
                    )
                );

                return;
            }


            DoLoadAssistant(new ScenarioCookAssistant(scenario, selectedPot, cooktime));
        }
#endif

        /// <summary>
        /// Navigates to the <see cref="ProceedRecipeView"/> with the given <see cref="Assistant"/> and sends it via <see cref="SendAssistantAction"/>. 
        /// </summary>
        /// <param name="assistant"></param>
        internal void DoLoadAssistant(Assistant assistant)
        {
#if OTHER_APP_ASSISTANT_SENDER
#pragma warning disable IDE0067 // Objekte verwerfen, bevor Bereich verloren geht
            using var sender = new SendAssistantAction(Settings.ElektraApiUrl);
#pragma warning restore IDE0067 // Objekte verwerfen, bevor Bereich verloren geht

            sender.OnVersionMismatch += (expectedVersion, response) =>
            {
                var expected = new Version(3, 5, 0).ToString();
                var message = GetLocalizedString("MDUpdateRequired");

                message = expectedVersion == null
                    ? "v" + expected + "\n" + message
                    : response;

                _mainThreadDispatcher.Execute(() =>
                {
                    var dialog = new SingleButtonDialog(message);
                    NavigationHistory.Clear();
                    NavigationService.NavigateBack();
                    dialog.OnDismissal += dialog.Cleanup;
                    dialog.Show();
                });
            };

            _systemService.OpenEdit(SystemEditAction.ScreenOn);
            if (assistant.NeededPot.TransferInfluenceFactor > 0)
            {
                _systemService.OpenEdit(SystemEditAction.RemoveLastPotInfo);
            }
#endif
            NavigationService.NavigateTo(ViewModelLocator.CookAssistantPageKey, CookAssistantVM.CookAssistantViewModel.Create(assistant));
#if OTHER_APP_ASSISTANT_SENDER
            sender.SendAssistant(assistant);
#endif
        }

        /// <summary>
        ///     Callback of the <see cref="IRestService"/>. If the recipe detail is downloaded, the <see cref="RecipeDetail"/> is set and the the <see cref="RecipeDetailViewIsBuilding"/> flag is true.
        /// </summary>
        /// <param name="obj"></param>
        private void HandleRecipeDownloadAction(RecipeDownload obj)
        {
            if (obj.Type != RecipeDownload.DownloadType.Finish)
            {
                return;
            }

            if (obj.RecipeDetail == null)
            {
                RecipeDetailIsLoading = false;
                SelectedCookSetupBaseRecipe = null;
#if OTHER_APP_VIEWS
                _mainThreadDispatcher.Execute(() =>
                {
                    if (_navigationService.Pages.Count == 0 ||
                        _navigationService.Pages.Peek().Key != nameof(CookSetupSelectorView))
                    {
                        _navigationService.NavigateToWithData(nameof(CookSetupSelectorView), null);
                    }
                });
#endif
                return;
            }

            RecipeDetailViewIsBuilding = true;
            RecipeDetail = obj.RecipeDetail;
        }

        /// <summary>
        /// Executed as soon as the <see cref="RecipeEntity"/> is set. Calls Init of <see cref="BaseRecipeViewModel"/>. Executes <see cref="LoadAssistant"/> or <see cref="RequestFillingAmount"/> via <see cref="ExecuteOrAddToQueue"/> depending on the <see cref="RecipeEntity.RecipeMode"/>.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        private void RecipeEntityLoaded()
        {
#if OTHER_RECIPE_MODEL
            this.RecipeDetail.Sections.Add(this.RecipeEntity.Step);
            BaseRecipeViewModel.Init(RecipeEntity);

            switch (RecipeEntity.RecipeMode)
            {
                case RecipeMode.CookControl:
                    {
                        var scenario = new RecipeScenario((int)RecipeEntity.PersonFactor, _restService.RecipeDetail);
                        ExecuteOrAddToQueue(() => LoadAssistant(scenario));
                        break;
                    }
                case RecipeMode.HotPanDosage:
                    {
                        var scenario = new PanFryScenario(App.CookingDefaults.PanCookware, (int)RecipeEntity.PersonFactor, _restService.RecipeDetail);
                        ExecuteOrAddToQueue(() => RequestFillingAmount(scenario, null, (TimeSpan)_recipe.CookTime));
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
#endif
        }

        /// <summary>
        ///     Builds the <see cref="RecipeDetail"/> view. Loads the <see cref="CheckListDialog"/> ,if there is one. 
        ///     Does so on the UI thread and sets the <see cref="RecipeDetailIsLoading"/> <see cref="RecipeDetailViewIsBuilding"/> flags appropriately. 
        ///     Also set the <see cref="SelectedCookware"/> as well as the remaining fields as soon as the <see cref="RecipeDetail"/> is loaded.
        /// </summary>
        ///  
        private void RecipeDetailLoaded()
        {
#if OTHER_RECIPE_MODEL
            var recipeCookware = RecipeDetail.Recipe.Cookware;
#endif

            ExecuteOrAddToQueue(async () =>
            {
                var task =  new Task(() =>
                {
                
_mainThreadDispatcher.BeginInvokeOnMainThread(() =>
            {

                // v If a recipe is already loaded, overwrite the title etc. from the database (eg. cooktime) keep the cutting style, though v
#if OTHER_RECIPE_MODEL
                if (Recipe != null)
                {

                    // v Overwrite the title v
                    if (string.IsNullOrEmpty(RecipeDetail.Recipe.Title) == false)
                    {
                        RecipeTitle = RecipeDetail.Recipe.Title;
                    }

                    // v Overwrite the cooking time with the one from the database v
                    if (RecipeDetail.Recipe.CookTime > TimeSpan.Zero)
                    {
                        Recipe.CookTime = RecipeDetail.Recipe.CookTime;
                    }

                    // v Overwrite the recipe cooking steps v
                    // Remove and reload the CookInstruction
                    var dummy = GetCollectionRecipe().Collection.OfType<CookInstruction>();
                    foreach (var d in dummy)
                    {
                        Recipe.Sections.Remove(d);
                    }

                    var firstInstructionGroupSection = RecipeDetail.Recipe.Sections.FirstOrDefault(s => s is CookInstruction);
                    if (firstInstructionGroupSection != null)
                    {
                        var instructionIndex = RecipeDetail.Recipe.Sections.IndexOf(firstInstructionGroupSection);
                        foreach (var cookInstruction in dummy)
                        {
                            Set(ref cookInstruction.Index, instructionIndex);
                        }
                        // All cooking instructions a ok now (add new steps)
                        Recipe.Sections = Recipe.Sections.Concat(dummy).ToList();
                    }
                    
                    // v or even the recipe information v
                    var newInfoObject = RecipeDetail.Recipe.Sections.OfType<Info>().ToList();
                    if (newInfoObject.Count > 0)
                    {
                        Recipe.Sections.OfType<Info>().Select(info =>
                            {
                                Set(ref info.Description, newInfoObject[0].Description);
                                return info;
                            }).ToList();
                    }

                    // v or even the ingredients To compare the Ingredients v
                    var tmp = Recipe.Sections.OfType<IngredientGroup>();
                    var newIngredients = RecipeDetail.Recipe.Sections.OfType<IngredientGroup>();
                    foreach (var ingredients in tmp)
                    {
                        foreach (var ingredient in ingredients.Ingredients)
                        {
                            if (newIngredients.Any(group => group.Ingredients.Any(i => i.IngredientId == ingredient.IngredientId)))
                            {
                                var foundIngredient = newIngredients.Last(group => group.Ingredients.Any(i => i.IngredientId == ingredient.IngredientId)).Ingredients.First(i => i.IngredientId == ingredient.IngredientId);
                                if (foundIngredient != null)
                                {
                                    ingredient.IngredientAmount = foundIngredient.IngredientAmount;
                                }
                            }
                        }
                    }
                }
#endif

                // v Finally set the recipe to the one which was loaded v 
                _recipeDetailViewIsBuilding = true;
                Recipe = RecipeDetail.Recipe;
                LoadCustomParameters();
                Collection = Recipe.BaseRecipe ? new CollectionBaseRecipe(_categoryTitleProvider, Recipe) : new CollectionRecipe(_categoryTitleProvider, Recipe);

#if OTHER_RECIPE_MODEL
                IEnumerable<Cookware> cookwareFilter = this._currentCookwareFilter;

                // v Get the RecipeViewModel v
                var collection = BaseRecipeViewModel.Init(Recipe)
                    .FilteredCollection(cookwareFilter);

                RecipeDetailIsLoading = collection == null;

                var bySectionId = collection?.Sections.Select(s => s.SectionId).Distinct();


                var CuttingStyle = RecipeDetail.Recipe.Sections.OfType<CuttingStyle>().FirstOrDefault();
                if (CuttingStyle != null && bySectionId?.Any(i => i == CuttingStyle.SectionId) == true)
                {
                    // v Done in a CookSetup already v
                    CuttingStyleSelectorVisible = CookSetupSelectorView.IsInstanceVisible == false;
                }
                // If this recipe was opened via FindRecipe/not a cooksetup:
                else if (CuttingStyle != null && bySectionId?.Any(i => i == CuttingStyle.SectionId) == false)
                {
                    // v The selector visibility stays unchanged v
                }
                else
                {
                    // v This recipe has no cutting style at all v
                    CuttingStyleSelectorVisible = false; // No cutting styles at all (just one recipe)
                }
                SubTitle = CuttingStyle != null ? CuttingStyle.Title : string.Empty;


                var ingredientsByAmount = Collection?.Collection
                    .OfType<IngredientGroup>()
                    .SelectMany(ig => ig)
                    .Where(i => i.IngredientId != 0)
                    .ToList();

                if (ingredientsByAmount != null)
                {
                if (this._currentCookwareFilter != null && this._currentCookwareFilter.Count > 0)
                {
                    // Set SelectedCookware property to the (hopefully) correct value
                    SelectedCookware = this._currentCookwareFilter.First();
                    // Show in CookwarePromotSelector
                    _cookwareChooser.DisplayedValue = this._currentCookwareFilter.First().DisplayString;
                }
                else if (RecipeDetail.Recipe.Sections.OfType<CuttingStyle>().Any() == false)
                {
                    var cookwareVariations = recipeCookware.SelectMany(c => c.CookwareVariations).DistinctBy(c => c.CookwarePanSize.Size);
                    if (cookwareVariations.Count() > 1)
                    {
                        SelectedCookware = null;
                        _cookwareChooser.DisplayedValue = string.Join(
                            ", ",
                            cookwareVariations.Select(variation => variation.CookwarePanSize.Size)
                        );
                    }
                    else
                    {
                        SelectedCookware = recipeCookware.First();
                        _cookwareChooser.DisplayedValue = recipeCookware.First().DisplayString;
                    }
                }

                // Loading checklist
                if (Collection.Collection.Any(a => a is CheckList))
                {
                    // v If there is a CheckList - > Just show it v
                    var checkList = Collection.Collection.OfType<CheckList>().First();
                    var checkListDialog = new CheckListDialog(_categoryTitleProvider, checkList);
                    checkListDialog.OnDismissal += checkListDialog.Cleanup;
                    checkListDialog.OnConfirmation += checkListDialog.Cleanup;
                    checkListDialog.Show();
                    RecipeDetailViewIsBuilding = false;
                }
                else
                {
                    // v The wanted state v
                    RecipeDetailViewIsBuilding = false;
                    _viewsLoaded = false;
                }
                }
#else
                RecipeDetailIsLoading = false;
                _cookwareChooserHandler.OnRecipeDetailChanged(RecipeDetail);
                RecipeDetailViewIsBuilding = false;
                _viewsLoaded = false;
#endif
            });
            });
                task.RunSynchronously();
                });
        }

        /// <summary>
        /// Loads a <see cref="Recipe"/> and its <see cref="RecipeDetail"/>. Loads the correct <see cref="BaseRecipeViewModel"/> via <see cref="BaseRecipeViewModel.Init"/>. Sets the <see cref="RecipeDetailIsLoading"/> flag indicating issues if so.
        /// </summary>
        /// <param name="recipe"></param>
        /// <param name="collection"></param>
#if OTHER_RECIPE_MODEL
        private void LoadBaseRecipe(CollectionBaseRecipe collection, Recipe recipe)
        {
            Collection = null;
            RecipeDetail = null;
            var cookwareCollection = _currentCookwareFilter;
            if (cookwareCollection != null && cookwareCollection.Count > 0)
            {
                SelectedCookware = cookwareCollection.First();
                _cookwareChooser.DisplayedValue = cookwareCollection.First().DisplayString;
            }

            if (collection.CookSetupBaseRecipes != null && collection.CookSetupBaseRecipes.Count > 0)
            {
                RecipeDetailIsLoading = true;
                if (recipe != null)
                {
                    BaseRecipeViewModel.Init(recipe);
                }

                var filteredCollection = BaseRecipeViewModel.FilteredCollection(cookwareCollection);
                var bySectionId = filteredCollection?.Sections.Select(s => s.SectionId);
                if (filteredCollection != null && filteredCollection.Collection.Any() && bySectionId.Any())
                {
                    var cookSetup = collection.CookSetupBaseRecipes
                            .FirstOrDefault(
                                r => r.RecipeDetail != null
                                && r.RecipeDetail.Sections.OfType<CuttingStyle>().FirstOrDefault() != null && bySectionId.Any(i => i == r.RecipeDetail.Sections.OfType<CuttingStyle>().First().SectionId)
                            ) ?? collection.CookSetupBaseRecipes.First(r => r.RecipeDetail != null);
                    if (cookSetup != null)
                    {
                        cookSetup.Cookware = cookwareCollection;
                        SelectedCookSetupBaseRecipe = cookSetup;
                        CuttingStyleSelectorVisible = false;
                    }
                    else
                    {
                        RecipeDetailIsLoading = true;
                    }
                }
            }
        }
#endif

        /// <summary>
        /// Loads <see cref="_durationImageBar"/> with one image per difficulty level of the <see cref="Recipe"/>, taken from the <see cref="Info"/> object of its sections.
        /// </summary>
        private void LoadDurationImageBar()
        {
            if (_durationImageBar != null)
            {
#if OTHER_APP_IMAGES
                var difficulty = Recipe?.Sections.OfType<Info>().FirstOrDefault()?.Difficulty ?? 0;
                IEnumerable<int> difficulties = Enumerable.Range(0, difficulty);
                var imagePrefix = ((App)GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<App.IRoot>()).BundlePath;
                var images = difficulties.Select(
                    i => Path.Combine(imagePrefix, "duration.png")
                ).ToList();
                if (images.Count > 0)
                {
                    _durationImageBar.SetImages(images);
                }
#endif
            }
        }

        /// <summary>
        /// Tracks an analytics event if the <see cref="AssistantMessage"/> is a warning via <see cref="AssistantWarningMessages"/>.
        /// </summary>
        /// <param name="obj"></param>
        private void HandleAssistantMessage(AssistantMessage obj)
        {
#if APP_CENTER
            if (obj is AssistantWarningMessages x)
            {
                Analytics.TrackEvent("AssistantWarning & content pan and spoon on add", new Dictionary<string, string> { { "Warning", x.Message } });
            }
#endif
        }

        /// <summary>
        /// Saves and updates the runtime <see cref="RecipeDatabaseClient.Models.Parameter"/>. Registers a new parameter to the <see cref="ParameterBuilder"/>. Also updates the section via <see cref="Recipe.Update"/>. Loads the <see cref="IParameterView.DisplayedValue"/> indirectly by checking the <see cref="ParameterType"/> of the parameters, setting the view appropriately.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="parameterView"></param>
        public void SaveAndUpdateParameter(RecipeDatabaseClient.Models.Parameter parameter, IParameterView parameterView)
        {
#if OTHER_PARAMETER_TYPES
            Recipe.Sections.Where(s => s.SectionId == parameter.SectionId).Select(s =>
            {
                if (s is Parameter sectionParameter && sectionParameter.Data.Contains(parameter))
                {
                    switch (sectionParameter.ParameterType)
                    {
                        case ParameterType.Date:
                            parameterView.DisplayedValue = parameter.Content;
                            break;
                        case ParameterType.DateTime:
                            parameterView.DisplayedValue = parameter.Content;
                            break;
                        case ParameterType.Number:
                            var tmp = Recipe.ParameterInfos.Where(p => parameter.SectionId == p.SectionId).Where(p => p.Name.Equals(parameter.Content)).ToList();
                            var actualInstanceParameter = tmp.First();

                            // Get the last value of the parameter  
                            var savedValue = ParameterBuilder.Instance.GetParameter(parameter.Name, parameter.ParameterType).First().GetDouble;

                            // Register a new paramter to the builder
                            ParameterBuilder.Instance.Register(actualInstanceParameter.Name, (float)savedValue);

                            var switchUnit = actualInstanceParameter.Unit switch
                            {
                                "L" => "l",
                                "l" => "L",
                                _ => actualInstanceParameter.Unit
                            };

                            parameterView.DisplayedValue = $"{savedValue} {switchUnit}";
                            break;
                        case ParameterType.String:
                            parameterView.DisplayedValue = parameter.Content;
                            break;
                        case ParameterType.Bool:
                            parameterView.DisplayedValue = parameter.Content;
                            break;
                        case ParameterType.Search: break;
                        case ParameterType.SelectedList: break;
                        case ParameterType.Description: break;
                        default: throw new ArgumentOutOfRangeException();
                    }
                    Recipe.Update(s);
                }
                return s;
            }).ToList();
#else
            var section = Collection.Categories.SelectMany(category => category.Sections).First(s => s.Parameters.Contains(parameter));
            var cookParameters = section.Parameters.Select(new ParameterBuilder().GetParameter).OfType<DiscreteParameter>();
            Repository.Instance.SetRecipeCustomParameter(Recipe.Id.ToString(), section.OrderNumber.ToString(), cookParameters.ToDictionary(cookParameter => cookParameter, cookParameter => cookParameter.Quantity));
            parameterView.DisplayedValue = parameter.TitleAux;
#endif
        }

        /// <summary>
        ///     Tests <see cref="field"/> to see if it is different to <see cref="newValue"/> and sets it accordgly via <see cref="ViewModelBase.Set{T}"/>. Executes <see cref="action"/> (if non-null) as soon as the property is changed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="field"></param>
        /// <param name="newValue"></param>
        /// <param name="action"></param>
        /// <param name="propertyName"></param>
        private void OptionallySetAndExecute<T>(ref T field, T newValue, Action action = null, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue) == false)
            {
                Set(ref field, newValue, propertyName);
                action?.Invoke();
            }
        }
        /// <summary>
        /// Queues the Action <see cref="a"/> for the next navigation to this view if the views are loaded. Executes it on the main thread otherwise. Does nothing if the ViewModel will be disposed.
        /// </summary>
        /// <param name="a"></param>
        private void ExecuteOrAddToQueue(Action a) {
            if (!_willBeDisposed)
            {
                if (_viewsLoaded)
                {
                    _queuedUIActions.Enqueue(a);
                }
                else
                {
                    _mainThreadDispatcher.BeginInvokeOnMainThread(a);
                }
            }
        }


    }
}
