using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.I18n;
using BrileRia.Lib.PlatformCheck;
using BrileRia.Messages;
using BrileRia.Services;
using BrileRia.Utils;
using BrileRia.ViewModel.CookAssistantVM;
using BrileRia.ViewModel.RecipeFilterVM;
using BrileRia.ViewModel.RecipeVM;
using RecipeDatabaseClient.Models;
using HobController.Communication;
using HobController.Control;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using RecipeDatabaseClient.Qml;
using BrileRia.ViewModel.ScreenSaverVM;
using BrileRia.ViewModel.SettingsVM;
using Newtonsoft.Json.Linq;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Core.Cooktop;
using BrileRia.Core.CookAssistant.OtherAssistants;
using BrileRia.Utils.URLConnection;
using BrileRia.ViewModel.CooktopManagerVM;
using BrileRia.Views.CookAssistantView;
using BrileRia.Views.RecipeView;
using BrileRia.Views.SettingsView.Messages;
using BrileRia.Views.Dialogs;
using Messenger = GalaSoft.MvvmLight.Messaging.Messenger;
using BrileRia.Storage;
using RecipeDatabaseClient.Filters;
using static RecipeDatabaseClient.Filters.FilterBaseRecipe;
using StartScreenCell = BrileRia.ViewModel.MainVM.StartScreenViewModel.StartScreenCell;

namespace BrileRia.ViewModel.MainVM
{
	public partial class StartScreenViewModel : BaseViewModel
	{
		public enum StartScreenCell
		{
			Recipes,
			BaseRecipes
		}
		
		public enum StartScreenState
		{
			Start,
			Mixed,
			Recipes,
			BaseRecipes
		}
		
		private readonly IRestService _restService;
		private readonly INavigationService _navigationService;
		private readonly RecipeFilterViewModel _recipeFilter;
		private readonly IMainThreadDispatcherService _dispatcherService;
		private readonly ISystemService _systemService;
		private readonly List<Assistant> _runningAssistants;
		private readonly IFirebaseAnalyticsService _analyticsService;
			
		public List<RecipeViewModel> RecipeViewModelStack;

		public override string PageKey => GetType().Name;
		private bool _recipeLoading;
		
		private bool _allowSearching;
		
		private bool _navigatedFromCooktopManager = false;
		
#if COOKTOP_MODELS
		private HobControl _hobControl = HobControl.Instance;
		private IHobService _hobService = HobService.Instance;
#endif

		public EventHandler StopSearchEditing;

		private StartScreenViewModel.StartScreenState _formerStartScreenState;
		private StartScreenViewModel.StartScreenState _currentStartScreenState;
		private bool _networkActivity;
		private string _searchText;
		private bool _scrollToTopVisible;
		private bool _cooktopManagerButtonActive;
		private bool _cooktopManagerButtonVisible;
		private bool _internetCheckPending;

		public StartScreenViewModel.StartScreenState FormerStartScreenState
		{
			set { _formerStartScreenState = value; }
		}
		
		public StartScreenViewModel.StartScreenState CurrentStartScreenState
		{
			set { _currentStartScreenState = value; }
		}
		public bool IsAnyAssistantActive =>  _runningAssistants.Count > 0;
		public int NumberOfRunningAssistants => _runningAssistants.Count;

        public void DoneUsingAssistant(Assistant assistant)
        {
	        if (_runningAssistants.Contains(assistant))
	        {
		        _runningAssistants.Remove(assistant);
	        }
        }
		
		public StartScreenViewModel(IRestService restService, INavigationService navigationService, 
			RecipeFilterViewModel filterViewModel, IMainThreadDispatcherService dispatcherService,
			IFirebaseAnalyticsService analyticsService, ISystemService systemService)
		{
			_restService = restService;
			_navigationService = navigationService;
			_dispatcherService = dispatcherService;
			_systemService = systemService;
			_analyticsService = analyticsService;
			Messenger.Default.Register<RestClientMessage.NetworkActivity>(this, HandleRestClientMessageActivity);
#if COOKTOP_MODELS // the zones of another app's hob
			Messenger.Default.Register<AssistantMessage>(this, HandleAssistantMessage);
#endif

#if SCREEN_SAVER
            if (PlatformCheck.IsDebug())
            {
                Messenger.Default.Send(new ScreenSaverTimerMessage(true));
            }
#endif

			_recipeFilter = filterViewModel;
			_runningAssistants = new List<Assistant>() ;
            RecipeViewModelStack = new List<RecipeViewModel> ();

			PressedStartScreen(StartScreenState.Start);
			
			_navigationService.NavigateBackToEvent += HandleOnDidNavigateBackTo;
			_navigationService.NavigateBackToEvent += HandleOnWillNavigateBackTo;
		}

		public override void Cleanup()
		{
			base.Cleanup();
			RecipeViewModelStack.ForEach(recipeViewModel => recipeViewModel.Cleanup());
			Messenger.Default.Unregister<RestClientMessage.NetworkActivity>(this);
#if COOKTOP_MODELS // the zones of another app's hob
			Messenger.Default.Unregister<AssistantMessage>(this);
#endif
			_navigationService.NavigateBackToEvent -= HandleOnDidNavigateBackTo;
			_navigationService.NavigateBackToEvent -= HandleOnWillNavigateBackTo;
		}
		
		#region Start Screen / State

		public I18nString WelcomeTitle { get; } = new I18nString("Welcome");
		public I18nString WelcomeRecipes { get; } = new I18nString("LorriTorMainLinkButtonRecipes1");
		public I18nString WelcomeBaseRecipe { get; } = new I18nString("LorriTorMainLinkButtonRecipes2");


		public I18nString SearchTextPlaceholder{ get; } = new I18nString("SearchTextPlaceholder");

		public Uri WelcomeImageUrl { get; } = new Uri("AppImages/start_image.jpg", UriKind.Relative);
		public Uri RecipesBigImageUrl { get; } = new Uri("AppImages/recipe_cell_big.png", UriKind.Relative);
		public Uri BaseRecipesBigImageUrl { get; } = new Uri("AppImages/base_recipie_cell_big.png", UriKind.Relative);
		public Uri RecipesSmallImageUrl { get; } = new Uri("AppImages/recipe_cell_small.png", UriKind.Relative);
		public Uri BaseRecipesSmallImageUrl { get; } = new Uri("AppImages/base_recipie_cell_small.png", UriKind.Relative);

		#endregion
		#region CollectionView Setup
		public void OnRecipeClicked(int recipeIndex)
		{
#if RECIPE_DATABASE
			var recipe = _recipeFilter.CONFIG.ManagerIsPlanner
				? _recipeFilter.Recipes[recipeIndex]
				: _recipeFilter.AllRecipes[recipeIndex];
#else
			var recipe = _recipeFilter.AllRecipes[recipeIndex];
#endif

			var cookware = _recipeFilter.SelectedCookware;
            
			// Log Recipe Viewing in Firebase
			LogViewRecipe(recipe, _recipeFilter.CurrentSearchText, cookware);

			_recipeFilter.ResetFilterSilently();
			OnSearchTextChanged?.Invoke(this, new RecipeFilter.SelectedSearchEventArgs("", _currentSearchSource));
			
			_dispatcherService.BeginInvokeOnMainThread(() =>
			{
				// Check if we are already loading a recipe and do not execure any additional upload
				if (_recipeLoading)
				{
					return;
				}
				_recipeLoading = true;

				// Set page
				_navigationService.NavigateTo(ViewModelLocator.RecipePageKey, recipe);

				var recipeCopy = new Recipe(recipe);
				LoadRecipe(recipeCopy, cookware);
				_recipeLoading = false;
			});
		}

        public void OnRecipeFavoriteClicked(int recipeIndex, Action<bool> action = null)
		{
			_dispatcherService.BeginInvokeOnMainThread(() =>
			{
				if(_navigationService.CurrentPageId == ViewModelLocator.MainPageKey)
				{ 
#if RECIPE_DATABASE
					var recipe = 
						_recipeFilter.CONFIG.ManagerIsPlanner ?
							_recipeFilter.Recipes[recipeIndex] : 
							_recipeFilter.AllRecipes[recipeIndex];
#else
					var recipe = _recipeFilter.AllRecipes[recipeIndex];
#endif

					LogMainScreenAction(StartScreenActions.ChangeFavourite);

					bool fav = Repository.Instance.UnmarkRecipeAsFavorite(recipe.Id.ToString());
					if (fav)
					{
						action?.Invoke(true);
						_recipeFilter.RecipeFavoriteLoader.Recipes.Remove(recipe);
					}
					else
					{
						if(action == null)
						{
							Repository.Instance.MarkRecipeAsFavorite(recipe.Id.ToString());
						}
						else
						{
							// check if MaxFav is reached
							if (Repository.Instance.MarkRecipeAsFavorite(recipe.Id.ToString()))
							{
								_recipeFilter.RecipeFavoriteLoader.Recipes.Add(recipe);
								action(true);

							}
							else
							{
								action(false);
							}
						}
					}

					// Update recipe filter
					_recipeFilter.OnRecipeFiltered(null, null);
				}
			});
		}

		public void OnStartCellClicked(StartScreenCell cell)
		{
			_dispatcherService.BeginInvokeOnMainThread(() =>
			{
				switch (cell)
				{
					case StartScreenCell.Recipes:
						PressedStartScreen(StartScreenState.Recipes);
#if RECIPE_DATABASE
						_recipeFilter.CONFIG.ManagerIsPlanner = false;
#else
						_recipeFilter.PersistentFilterkind = BaseRecipe.Recipe;
#endif
						
						LogMainScreenAction(StartScreenActions.LinkRecipes);
						break;
					case StartScreenCell.BaseRecipes:
                        PressedStartScreen(StartScreenState.BaseRecipes);
						_recipeFilter.PersistentFilterkind = BaseRecipe.BaseRecipe;
						
						LogMainScreenAction(StartScreenActions.LinkBaseRecipes);
						break;
				}
#if RECIPE_DATABASE
				// Filtering
				List<Recipe> results = RecipeDatabase.Database.QueryRecipes(_recipeFilter.CONFIG.Query,"");
				// Display results
				if(_recipeFilter.CONFIG.ManagerIsPlanner)
				{
					_recipeFilter.Recipes = results;
				}
				else
				{
					_recipeFilter.AllRecipes = results;
				}
#else
				_recipeFilter.FilterRecipes();
#endif

				// Update RecipeFilter
				_recipeFilter.OnRecipeFiltered(null, null);
				_recipeFilter.ResetFilterSilently();
			});
		}
		
		/**
		 * Called when a new batch of collectionView-items is initialized
		 */
		public void OnCollectionLoaded(bool filterOptionally = false)
		{
            _dispatcherService.BeginInvokeOnMainThread(() =>
            {
                _recipeFilter.OnRecipeFiltered(null, null);
            });
        }

		public void OnBackButtonClicked()
		{
			if(this._internetCheckPending)
			{
				this._internetCheckPending = false;
				this._restService.IsInternetAvailable();
			}
			if(this._currentStartScreenState == StartScreenState.Recipes || this._currentStartScreenState == StartScreenState.BaseRecipes)
			{
				this.PressedStartScreen(StartScreenState.Start);

				// Update RecipeFilter
				_recipeFilter.OnRecipeFiltered(null, null);
			}
		}

		public void OnCooktopManagerButtonClicked()
		{
			// Avoid navigate twice to cookreactiveview: Guard clause (max allowed)
			if (_navigationService.CurrentPageId == ViewModelLocator.CooktopManagerPageKey)
				return;
			
			PressedStartScreen(StartScreenState.Start);
			
			// Log action
			LogMainScreenAction(StartScreenActions.GoToCooktop);

			// Track Screen (Firebase)
			_analyticsService.TrackPageView(ViewModelLocator.CooktopManagerPageKey);
			 
            var vm = ViewModelLocator.Instance.CooktopManager;
            _dispatcherService.BeginInvokeOnMainThread(() =>
            {
				_navigationService.NavigateTo(ViewModelLocator.CooktopManagerPageKey);
            });
        }
		#endregion
		#region Assistant
		
#if RECIPE_DATABASE // the assistant's recipe in another app's local recipe database, its timer views and page controller
		public void GoToRecipe(CookAssistantViewModel assistantViewModel)
		{
			// Set corresponding page								
			switch (assistantViewModel.RecipeReference.Type)
			{
				case RecipeReference.ReferenceType.DatabaseRecipe:
					Recipe recipe = RecipeDatabase.Database.QueryRecipe(assistantViewModel.RecipeReference.Reference);

					// The recipe has been removed from database?
					if (recipe == null)
					{
						// show alert //RecipeRemovedFromDatabase
						_dispatcherService.BeginInvokeOnMainThread(() =>
						{
							var popup = DialogService.ShowDialog(I18NService.Instance.Translate(nameof(SettingsStrings.RecipeRemovedFromDatabase)));
							popup.Completed += (sender, e) =>
							{
								// self destruction only when needed (Assistant does still exist?)
								if (_runningAssistants.Exists(item => item.AssistantId == assistantViewModel.AssistantId))
								{
									// remove
									_runningAssistants.RemoveAll(item => item.AssistantId == assistantViewModel.AssistantId);
									assistantViewModel.CloseAssistantOrNotBase(null, null);
								}
							};

						});


						break;
					}


					_dispatcherService.BeginInvokeOnMainThread(()=>
					{
						foreach (RecipeViewModel vm in RecipeViewModelStack)
						{
							if (vm.LoadedRecipe != null && vm.LoadedRecipe.ID == recipe.ID)
							{
								vm.Decoupled = false;
							}
						}
					});
					break;
				case RecipeReference.ReferenceType.GoogleDriveId:
					_dispatcherService.BeginInvokeOnMainThread(()=>
					{
						foreach (RecipeViewModel vm in RecipeViewModelStack)
						{
							if (vm.LoadedRecipe != null && vm.LoadedRecipe.GoogleDriveId == assistantViewModel.RecipeReference.Reference)
							{
								vm.Decoupled = false;
							}
						}
					});
					break;
				default:
					break;
			}

			if (assistantViewModel.Assistant.AssistantType == CookingAssistantType.Timer && assistantViewModel is TimerViewModel)
			{
				TimerViewModel tVm = assistantViewModel as TimerViewModel;

				if (tVm.AssistantId.CompareTo((Guid)(assistantViewModel.Assistant as TimerAssistant).MiniTimerAssistantId) == 0)
				{
					assistantViewModel.DecoupleAssistant();
				}
			}

			_dispatcherService.BeginInvokeOnMainThread(() =>
			{
				Controller.RecipePageController.CookAssistantView.OnAssistantChanged(new List<CookAssistantViewModel>(),
					assistantViewModel);
			});

			Guid assistantId = assistantViewModel.AssistantId;
			Assistant assistant = _runningAssistants.Find(item => item.AssistantId == assistantId);

			if (assistant == null)
				return;

			if (assistantViewModel is TimerViewModel)
			{
				_dispatcherService.BeginInvokeOnMainThread(() => { (assistantViewModel as TimerViewModel).StopHideTimer(); });
			}

			foreach (Zone zone in _hobControl.Zones)
			{
				if (_runningAssistants.Exists(item => item.AssistantId == assistant.AssistantId) &&
				    assistant.AssistantId == zone.AssistantId && assistant.Subscription != null)
				{
					zone.AssistantId = assistant.AssistantId;
				}
			}

			_dispatcherService.BeginInvokeOnMainThread(async () =>
            {
	            if (_navigationService.CurrentPageId != ViewNames.RecipePage)
	            {
		            if (String.Equals(_navigationService.CurrentPageId, ViewNames.Messsages)||  String.Equals(_navigationService.CurrentPageId, ViewNames.Settings))
		            {
			            _navigationService.NavigateToPage(ViewNames.StartScreen);
		            }
		            var t = assistant.Start();
		            _navigationService.NavigateToPage(ViewNames.RecipePage);
		            while (!t.IsCompleted)
		            {
			            await Task.Delay(10);
		            }
	            }
			});
		}
#endif
		
#if COOKTOP_MODELS
		/**
		* Hides any running timer components in the cooktop manager
		* as long as it is not an timer assistant
		*/
		public void FreeAssistantFromZone(Zone zone)
		{
			//Close dialog if colliding with cookassistant
			if(_dispatcherService.IsMainThread && DialogService.IsDialogActive() &&
			   DialogService.Dialog.Content is CookAssistantPageView && _hobControl.Zones[zone.ZoneId].IsActive)
			{
				DialogService.CloseDialog();
			}

			if (_navigatedFromCooktopManager)
			{
				return;
			}
			
			var assistant = _runningAssistants.Find(item => (item.AssistantId == zone.AssistantId) && item.AssistantType != CookingAssistantType.Timer);
			var assistant2 = _runningAssistants.Find(item => (item.AssistantId == zone.AssistantId) && item.AssistantType == CookingAssistantType.Timer);

			uint currentZoneId = zone.ZoneId;
			
			// Only for assistants not timers
			if (assistant != null)
			{
				// Free assistant
				// If multiple assistants are using the same zone, make sure to free all assistants
				if (assistant2 != null)
				{
					assistant2.UnsetAssistantFromZone();
				}
				assistant.UnsetAssistantFromZone();
			}

			// Update step / Timer collapse
			if (_currentStartScreenState == StartScreenState.Recipes || _currentStartScreenState == StartScreenState.BaseRecipes)
			{
				// Check if right zone (edge case, if scrolling only last viewmodel is freed in updated zone)
				foreach (RecipeViewModel recipeViewModel in RecipeViewModelStack)
				{
					// Mono/multi view
					if (recipeViewModel.MonoViewVisible)
					{
						// Check if right zone
						if (zone.ZoneId == recipeViewModel.ZoneId)
						{
							recipeViewModel.UpdateCurrentStep();
							recipeViewModel.OnTimersChanged(null, null);
						}

						// add all zone ids that are connected to the removed zone id
						List<uint> connectedZones = new List<uint>();
						foreach(var c in zone.ConnectedControlAreaIds)
						{
							connectedZones.Add(_hobService.ConnectedDevice.HobState.Zones_status[(int)c].ZoneId);
						}
						if (connectedZones.Contains((uint)recipeViewModel.ZoneId))
						{
							recipeViewModel.UpdateCurrentStep();
							recipeViewModel.OnTimersChanged(null, null);
						}
					}
				}
			}
			else if (_currentStartScreenState == StartScreenState.Mixed)
			{
				foreach (RecipeViewModel recipeViewModel in RecipeViewModelStack)
				{
					// Check if right zone
					if (zone.ZoneId == recipeViewModel.ZoneId)
					{
						recipeViewModel.UpdateCurrentStep();
						recipeViewModel.OnTimersChanged(null, null);
					}
				}
			}
		}
#endif

		public bool NetworkActivity
		{
			set
			{
				_networkActivity = value;
				OnNetworkActivityChanged?.Invoke(this, new BoolEventArgs(value));
			}
		}

		public string SearchText
		{
			set
			{
				_searchText = value;
				OnSearchTextChanged?.Invoke(this, new RecipeFilter.SelectedSearchEventArgs(value,_currentSearchSource));
			}
		}

		public bool ScrollToTopVisible
		{
			set
			{
				_scrollToTopVisible = value;
				OnScrollToTopVisibilityChanged?.Invoke(this, new BoolEventArgs(value));
			}
		}
		
		public bool CooktopManagerButtonActive
		{
			set
			{
				_cooktopManagerButtonActive = value;
				OnCooktopManagerButtonActiveChanged?.Invoke(this, new BoolEventArgs(value));
			}
		}

        public bool CooktopManagerButtonVisible
        {
            set
            {
                _cooktopManagerButtonVisible = value;
                OnCooktopManagerButtonVisibilityChanged?.Invoke(this, new BoolEventArgs(value));
            }
        }
		#endregion
		#region Utility
		private void HandleRestClientMessageActivity(RestClientMessage.NetworkActivity active)
		{
			if(active.Active)
				NetworkActivity = true;
			if(!active.Active && _networkActivity)
				NetworkActivity = false;
		}

#if COOKTOP_MODELS // the zones of another app's hob
		private void HandleAssistantMessage(AssistantMessage msg)
		{
			var viewModel = RecipeViewModelStack.FindLast(item => item.ZoneId == msg.ZoneInfo.ZoneId);
			if (viewModel == null	|| viewModel.Decoupled)
				return;
			
			if(viewModel.Cookware != null && viewModel.Cookware.SensorType == SensorType.Standard && msg.Assistant.GetSAssistantType() == CookingAssistantType.Cook)
				return;
		}
#endif
		
		private void HandleOnDidNavigateBackTo(object sender, NavigationEventArgs e)
		{
			_currentSearchSource = _navigationService.CurrentPage?.PageKey;
		}
		
		private void HandleOnWillNavigateBackTo(object sender, NavigationEventArgs e)
		{
			//Log Navigation Event to Firebase
			_analyticsService.TrackNavigateBackTo(e.UpcomingPage?.PageKey);
			// The recipe page left stops taking in recipe details
			if (e.PreviousPage?.PageKey == ViewModelLocator.RecipePageKey && RecipeViewModelStack.Count > 0)
			{
				RecipeViewModelStack[^1].Cleanup();
				RecipeViewModelStack.RemoveAt(RecipeViewModelStack.Count - 1);
			}
			
#if RECIPE_STEPS
          	BaseViewModel vm = ViewModelLocator.ResolveViewModel(e.Page!.ID);
			
			// Navigate Back To steps...
			if (vm is RecipeStepViewModel)
			{
				var recipeVm = RecipeViewModelStack.FindLast(item => item.ZoneId == (vm as RecipeStepViewModel).Zone);

				//if viewmodel is not left -> stepsview -> stepsview -> stepsview(?) -> recipeview, but right -> recipeview
				while (recipeVm == null)
				{
					RecipeViewModelStack.RemoveAt(RecipeViewModelStack.Count - 1);
					recipeVm = RecipeViewModelStack.FindLast(item => item.ZoneId == (vm as RecipeStepViewModel).Zone);
				}
				
				while (_navigationService.CurrentPageId != ViewNames.RecipePage)
				{
					_navigationService.Pop();
				}
				
				SetCurrentRecipeViewModel(vm as RecipeStepViewModel);
				vm = recipeVm;
			}
			
			if(vm is RecipeViewModel)
			{
				_recipeLoading = false;
				RecipeViewModel previousRecipeVm = RecipeViewModelStack[RecipeViewModelStack.Count - 1];
				
				UpdateCooktopZone(RecipeViewModelStack.Count != 0 ? e.Page : null);

	            _dispatcherService.BeginInvokeOnMainThread(() =>
	            {
		            // Stop looping icons
		            if (previousRecipeVm is RecipeStepViewModel stepsVm)
		            {
			            stepsVm.ShowHelp = false;
			            stepsVm.TemperatureController.StopLoopingIcon();
		            }
		            
	                // Show mini timer
	                if (previousRecipeVm.CurrentStep == previousRecipeVm.StepCount - 1 &&
	                    (previousRecipeVm.MiniTimerAssistant != null && previousRecipeVm.MiniTimerAssistant.IsStarted) )
	                {
		                previousRecipeVm.MiniTimerViewModel.StartVisibilityTimer(BrileRia.Config.Config.CookAssistantViewHideTime * 1000);
	                }

	                RecipeViewModelStack[RecipeViewModelStack.Count - 1].PopViewForward = false;
	                if (RecipeViewModelStack.Count > 1 && null != SystemService.Instance)
	                    RecipeViewModelStack.RemoveAt(RecipeViewModelStack.Count - 1);
	                UpdateCookManagerIcon(vm.GetPageKey());
	            });
            }
#endif
		}

		private void HandleOnWillNavigateTo(object sender, NavigationEventArgs e)
		{
			//Log Navigation Event to Firebase
			_analyticsService.TrackNavigateTo(e.UpcomingPage?.PageKey);
		}
		
		public void LoadRecipe(Recipe recipe, List<Cookware> cookware, bool keepCurrentInHistory = true)
		{
			RecipeViewModel viewModel;
			if(keepCurrentInHistory || !RecipeViewModelStack.Any())
			{
				viewModel = new RecipeViewModel(cookware, RecipeViewModelStack.Count);

				// Add to stack
				RecipeViewModelStack.Add(viewModel);

			}
			else
			{
				viewModel = RecipeViewModelStack.LastOrDefault();
			}
				
			// Reset IsLoading
#if OTHER_APP_PAGE_CONTROLLER
			this.Controller.RecipePageController.IsLoading = false;
#endif

			// Cancel download
#if ANDROID
			if(PlatformCheck.IsAndroid()) {
				//lost connection Timeout 10 seconds
				if (!_restService.IsServerAvailable())
				{
					LogErrorLoadingRecipe(recipe, cookware?.FirstOrDefault());
					Log.Debug(nameof(ViewModel.RecipeVM.RecipeViewModel), "Server not available");
					_dispatcherService.BeginInvokeOnMainThread(() =>
						DialogService.ShowDialog(I18NService.Instance.Translate(nameof(
							SettingsStrings.RecipeLoadFailureTimeout))));
					// Reset //  uses RecipeVM.IsLoading
					this._recipeLoading = false;
					return;
				}

				//Restart app procedure if there is a play services error
				if(!_restService.IsPlayServiceAvailable())
				{
					LogErrorLoadingRecipe(recipe, cookware?.FirstOrDefault());
					Log.Error("Error loading recipe: 02");
					_dispatcherService.BeginInvokeOnMainThread(() =>
						DialogService.ShowDialog(I18NService.Instance.Translate(nameof(
							SettingsStrings.RecipeLoadFailureRestart))));
					// Reset //  uses RecipeVM.IsLoading
					this._recipeLoading = false;
					return;
				}

			}
#endif
			
			// Set as active recipe
			viewModel.IsActiveRecipe = true;
			viewModel.ImageFile = null;
			viewModel.DishImage = null;

			_dispatcherService.Run( ()=> DownloadRecipe(recipe, viewModel, cookware));
		}

		private void DownloadRecipe(Recipe recipe, RecipeViewModel viewModel, List<Cookware> cookware)
		{
			Task.Run(async () =>
			{
				// Download Recipe Detail (& Autoload base recipes)
				RecipeDetail detail;
				if (cookware != null)	// Upload Recipe
				{
					
					detail = await _restService.LoadRecipeDetail(recipe, viewModel.LastSelectedPersonsAmount);
	               
				}
				else	// Base Recipe
				{
					detail = await _restService.LoadRecipeDetail(recipe, viewModel.LastSelectedPersonsAmount);
					
	                // Log base recipes in Firebase
	                _analyticsService.LogActivityEvent(ContentTypes.BaseReceipe,recipe.Id.ToString(), new Dictionary<string, string>
	                {
	                    {ParameterNames.BaseRecipeName, recipe.Label},
	                    {ParameterNames.BaseRecipeUuid, recipe.Id.ToString()}
	                });
				}

				// Set viewModel.Recipe
				viewModel.LoadRecipe(recipe, detail);
				viewModel.LoadCookware(cookware);

				// Overscroll image
#if OTHER_APP_PAGE_CONTROLLER
				this.Controller.RecipePageController.WarningBarMsgID = this.WarningBarMsgID; // Update pageController			
#endif
				
				viewModel.ImageFile ??= new MemoryStream();
				detail.File.CopyTo(viewModel.ImageFile);
				viewModel.ImageFile.Position = 0;
				viewModel.DishImage = Xamarin.Forms.ImageSource.FromStream(() => viewModel.ImageFile);

				_dispatcherService.BeginInvokeOnMainThread(() =>
				{
					// Switch to recipe page
#if OTHER_APP_PAGE_CONTROLLER
					foreach (var subview in Controller.RecipePageController.SubviewPageController.FindAll(controller => (controller is RecipeCheatSheetController)))
					{
						(subview as RecipeCheatSheetController ?? throw new InvalidCastException()).LoadCookingSheetView(viewModel.LoadedRecipe.CookingSheet);
					}
#endif
					PressedStartScreen(StartScreenViewModel.StartScreenState.Mixed);
					OnCollectionLoaded();
					UpdateCooktopZone(null);

#if RECIPE_STEPS
					// Recipe, Step or CurrentMonoView is null on exception
					for (int index = 1; index < RecipeViewModelStack.Count - 1; ++index)
					{
						RecipeViewModel prevVm = RecipeViewModelStack[index];

						if (prevVm.StepViewModel != null)
							prevVm.StepViewModel.IsStopped = true;
					}
#endif
					// set reference to Controller
#if OTHER_APP_PAGE_CONTROLLER
					this.Controller.RecipePageController.IsLoading = false;
#endif
				});
			}).ContinueWith(t =>
			{
				Debug.WriteLine(t.Exception);
				LogErrorLoadingRecipe(recipe, cookware?.FirstOrDefault());
				_dispatcherService.BeginInvokeOnMainThread(() =>
					DefaultDialog.ShowNoInternetConnection(() => DownloadRecipe(recipe, viewModel, cookware)));
			}, TaskContinuationOptions.OnlyOnFaulted);
		}

        private void UpdateCookManagerIcon(string pageKey)
        {
        }

        /// <summary>
        /// Update the assistants connections to their according zones (RecipePage disappears / TimerView reopens)
        /// </summary>
        private void UpdateCooktopZone(NavigationEventArgs.Page previousPage)
        {
        }

#if COOKTOP_MODELS
        public void HobConnected()
        {
            if (this._hobControl.DeviceState == CommunicationState.Connected)
                this.OnNetworkActivityChanged(this, new BoolEventArgs(false));
        }
#endif
        #endregion
        #region Analytics

// Use this to log any main screen action
        void LogMainScreenAction(string value)
        {
	        _analyticsService.LogActivityEvent(ContentTypes.Screen, ViewModelLocator.MainPageKey, 
		        new Dictionary<string, string>
		        {
			        {ParameterNames.MainScreenAction,  value},
#if COOKTOP_MODELS
			        {ParameterNames.LinkedCookingVesselName, CookwareName.GetNameString((int)_hobControl.Cookware.CookwareCode)},
#endif
			        {ParameterNames.CookingVessel, _systemService.DeviceModel}
		        });
        }

// Use this to log viewing a recipe (specific RECIPE API)
        void LogViewRecipe(Recipe recipe, String searchText = "", IEnumerable<Cookware> cookware = null)
        {
	        _analyticsService.LogActivityEvent(ContentTypes.Receipe, recipe.Id.ToString(), new Dictionary<string, string>
	        {
		        {ParameterNames.RecipeName, recipe.Label},
		        {ParameterNames.RecipeUuid, recipe.Id.ToString()},
		        {ParameterNames.SearchText, searchText},
		        {ParameterNames.CookingVessel, _systemService.DeviceModel},
#if COOKTOP_MODELS
		        {ParameterNames.LinkedCookingVesselName, CookwareName.GetNameString((int)_hobControl.Cookware.CookwareCode)}
#endif
	        });
        }

// Use this to log an error in loading a recipe
        void LogErrorLoadingRecipe(Recipe recipe, Cookware cookware)
        {
	        _analyticsService.LogActivityEvent(ContentTypes.ReceipeError, recipe.Id.ToString(), new Dictionary<string, string>
	        {
		        {ParameterNames.RecipeName, recipe.Label},
		        {ParameterNames.RecipeUuid, recipe.Id.ToString()},
		        {ParameterNames.CookingVessel, _systemService.DeviceModel},
#if COOKTOP_MODELS
		        {ParameterNames.LinkedCookingVesselName, CookwareName.GetNameString((int)_hobControl.Cookware.CookwareCode)}
#endif
	        });
        }
        #endregion
        #region CookControllerWarning

         //toggles the visibility of the floating sound pop up
        public bool IsSoundActive
        {
	        set
	        {
		        OnCookControllerToggleSoundActive?.Invoke(this, new CookControllerWarningMessageEventArgs(value));
	        }
        }
        #endregion
		#region Notifications
		
#if OTHER_APP_NOTIFICATIONS // another app's timer views, help screens and page controller
		public void AssistantNotificationClicked(NotificationType t, Assistant sAssistant, String assistantStrId, NotificationAction action, int? messageId, int? errorMessgeId)
		{
			//Reset Assistant Notification
			sAssistant.AssistantNotification.Reset();
			
			//Switch the notification display
			switch (t)
			{
				// Display Start View and assistant step
				case NotificationType.Step:
					switch (action)
					{
						case NotificationAction.Normal:
							foreach (RecipeViewModel recipeViewModel in RecipeViewModelStack)
							{
								// Check if assistant is not in foreground
								if (recipeViewModel.MonoViewVisible && 
								    !recipeViewModel.AssistantViewModels.Exists(item => item.AssistantId.ToString().Equals(assistantStrId)))
								{
									// Update step timers
									recipeViewModel.OnTimersChanged(this, messageId);
									
									// Set step monoview
									NavigateFromNotification(recipeViewModel);
								}
							}
							break;
						
						//Open AssistantAndShow MiniTimerHelpview
						case NotificationAction.MiniTimer:
							var tVm = TimerViewModel.CreateFromAssistant(sAssistant as TimerAssistant);
							NavigateFromNotification(tVm);
							tVm.ShowMiniTimerHelpView();
							break;
						
						//Open Assistant. Unsupported Hob Message
						case NotificationAction.Error:
							var aVm = CookAssistantViewModel.Create(sAssistant);
							NavigateFromNotification(aVm);
							break;					
						default:
							break;
					}
					break;
				
				// Display Assistant
				case NotificationType.Hint:
				case NotificationType.Error:
				case NotificationType.Info:
				{
					var aVm = CookAssistantViewModel.Create(sAssistant);
					NavigateFromNotification(aVm);
					break;
				}

				//Sensor info has a special case because it could {refer to timer or not}
				case NotificationType.Sensor:
					switch (action)
					{
						case NotificationAction.Normal:
							if (sAssistant is TimerAssistant)
							{
								var tVm = TimerViewModel.CreateFromAssistant(sAssistant as TimerAssistant);
								NavigateFromNotification(tVm);
								
							}
							else
							{
								var aVm = CookAssistantViewModel.Create(sAssistant);
								NavigateFromNotification(aVm);
							}
							break;
						case NotificationAction.SensorHint:

							//Sensor Warning for CookController
							if (sAssistant is CookControllerAssistant)
							{
								ShowCookControllerHelpMessage(sAssistant as CookControllerAssistant, (int)messageId, true);
							}
							break;
						default:
							break;
					}
					break;
				
				case NotificationType.HelpMessageScreen:
					// A breaking help message screen should only be visible if it is the current page
					if(_navigationService.CurrentPageId != ViewNames.Messsages)
					{
                        Xamarin.Forms.Device.InvokeOnMainThreadAsync(async () =>
                        {
                            bool shouldContinue = true;
                            // Check if entering help page is not mandatory
                            if (messageId != null && errorMessgeId != null && _navigationService.IsEnteringHelpScreenMandatory(errorMessgeId != null))
                            {
                                shouldContinue = await Task.Run(IsCookingVesselConnected);
                            }
							
                            // Navigate
                            if (shouldContinue)
                            {
                                _navigationService.PushViewToVisualStack(ViewNames.StartScreen);
                                _navigationService.NavigateToPage(ViewNames.BreakingHelpMessagesView, 
                                    new object[] { errorMessgeId });
                            }
                        });
					}
					break;
			}
		}
		
		/// <summary>
		/// Navigation helper function for notification navigation.
		/// </summary>
		private void NavigateFromNotification(BaseViewModel viewModel)
		{
			Xamarin.Forms.Device.InvokeOnMainThreadAsync(async () =>
			{
				// Check if assistant as a cookware...
				bool shouldContinue = true;
				if (viewModel is CookAssistantViewModel)
				{
					// Assistant has cookware & changed hob mode...?
					if ((viewModel as CookAssistantViewModel).Assistant.Cookware?.CookwareCode != _hobControl.Cookware.CookwareCode)
					{
						
						shouldContinue = _navigationService.IsEnteringHelpScreenMandatory(true);
						
						if (!shouldContinue)
						{
							shouldContinue = await Task.Run(IsCookingVesselConnected);
						}
					}
				}
				
				if (shouldContinue)
				{
					DoNavigateFromNotification(viewModel);
				}
			});
		}

		private void DoNavigateFromNotification(BaseViewModel viewModel)
		{
			_dispatcherService.BeginInvokeOnMainThread(() =>
			{
				// Reset page
				ResetPage(ViewNames.SingleRecipeView);
				_navigationService.PushViewToVisualStack(ViewModelLocator.ResolveViewName(viewModel));

				_navigationService.NavigateToPage(ViewModelLocator.ResolveViewName(viewModel), viewModel);

				// After all: Reset amount of Assistanterror views
				Controller.RecipePageController.CookAssistantView.AssistantAmountErrorMsgViewAmount = 0;
			});
		}
		
		
		private void ShowCookControllerHelpMessage(CookControllerAssistant assistant, int messageId, bool showHelpMessageFirst)
		{
				
			// Create message & dialog
			CookControllerErrorMessage msg = new CookControllerErrorMessage((ushort)messageId);

			// Display popup
			_dispatcherService.BeginInvokeOnMainThread(() =>
			{
				_dispatcherService.BeginInvokeOnMainThread(()=>
				{
					foreach (RecipeViewModel vm in assistant.RecipeViewModel)
					{
						vm.Decoupled = false;
					}
				});


				if (showHelpMessageFirst)
				{
					assistant.CookControllerViewModel?.ShowCookControllerHelpMessage(msg);
				}

			});

		}
#endif

		#endregion
	}
}
