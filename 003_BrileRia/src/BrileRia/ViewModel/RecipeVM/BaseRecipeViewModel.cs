namespace BrileRia.ViewModel.RecipeVM
{
	using Services;
	using MainVM;
	using HobController;
	using Utils;

	using System;
	using System.Collections.Generic;
	using System.Linq;
		using System.Runtime.CompilerServices;
	using ComfortControl;
	using GalaSoft.MvvmLight.Command;
	using Microsoft.AppCenter.Analytics;
	using Newtonsoft.Json;

	using ReadyForMigration.Cooking;
	using ReadyForMigration.Cooking.Scenario;
	using ReadyForMigration.CookingTips.Design;

	using RecipeDatabaseClient.Cooking;
	using RecipeDatabaseClient.Cooking.Parameters;
	using RecipeDatabaseClient.Cooking.Scenario;
	using RecipeDatabaseClient.Models;
	using RecipeDatabaseClient.RecipePresentation;
	using RecipeDatabaseClient.RecipePresentation.CookingTips;

	using Storage.Settings;

	using Views.CookingTips;
	using Views.CookingTips.ScenarioCookingTip;
	using Views.Cooksetups;

#if OTHER_APP_POTS
	using static HobController.HardwareWhitelist;
#endif
	using Views.Components;
	using GalaSoft.MvvmLight.Ioc;
	using Data;
	using I18n;
	using Storage;
	using Views.Dialogs;
	using BrileRia.Core.CookAssistant;
	using BrileRia.Core.CookAssistant.Assistants;

	/// <summary>
	/// ViewModel that Extends <see cref="RecipeViewModel"/> with properties and methods necessary for the "BaseRecipe View"
	/// </summary>
	public partial class BaseRecipeViewModel : BaseViewModel
	{
		private readonly RecipeViewModel _recipeViewModel;

		private readonly StartScreenViewModel _startScreenViewModel;
		private readonly INavigationService _navigationService;

		public readonly List<KeyValuePair<DiscreteFillingAmount, string>> Fillings;

		#region Properties and Indexers

		public ICuttingStyleRow ChosenCuttingStyleRow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_chosenCuttingStyleRow = value;
				OnAddPotClicked();
			}
		}

		public CookSetupBaseRecipe ChosenCookSetup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			private get;
			set;
		}

		public AbstractScenario Scenario
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => _scenario = value;
		}

		#endregion

		private ICuttingStyleRow _chosenCuttingStyleRow;
		private AbstractScenario _scenario;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseRecipeViewModel(RecipeViewModel recipeViewModel)
		{
			_recipeViewModel = recipeViewModel;

			_startScreenViewModel = SimpleIoc.Default.GetInstance<StartScreenViewModel>();
			_navigationService = SimpleIoc.Default.GetInstance<INavigationService>();

			_recipeViewModel.PropertyChanged += OnRecipeViewModelPropertyChanged;
#if OTHER_APP_POTS
			Fillings = Enum.GetValues(typeof(DiscreteFillingAmount)).Cast<DiscreteFillingAmount>().Select(f => new KeyValuePair<DiscreteFillingAmount, string>(f, LocalizationHelper.Instance[f.ToString()])).ToList();
#endif
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Cleanup()
		{
			_recipeViewModel.PropertyChanged -= OnRecipeViewModelPropertyChanged;
		}

		#region Event Callbacks

		/// <summary>
		/// When called, adds the currently chosen pot to the currently chosen cooking program.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnAddPotClicked()
		{
			bool navigate = false;
			if (!Pots.All().Any())
			{
				if (ChosenCookSetup != null)
				{
					// don't navigate, only recommend
					RecommendPot();
				}
				else
				{
#if OTHER_APP_POTS
					// open pot chooser that will automatically arrive in "BaseRecipe"
					_startScreenViewModel.TriggerChooseCookwareWithoutSetup();
					navigate = true;
#endif
				}
			}
#if OTHER_APP_POTS
			else if (!IsPotTypeCorrect(_recipeViewModel.RecipeDetail, SettingsHelper.Instance.PotSetting.Pot) && SettingsHelper.Instance.SetupChosen())
			{
				// don't navigate, only recommend
				if (ChosenCookSetup != null)
				{
					RecommendPot();
				}
			}
#endif
			else
			{
				// go to "WorkingStep"
				navigate = true;
			}

			if (navigate)
			{
				_recipeViewModel.SelectedCookSetupBaseRecipe = ChosenCookSetup;
			}
			}

		/// <summary>
		/// Recommends a pot for the chosen cook setup; the user's "Add pot" adds one to the pots and goes on with it.
		/// </summary>
		private void RecommendPot()
		{
			DialogService.ShowMessage(ChosenCookSetup.RecipePartEntity.RecipePart, I18nString.GetInstance().Get("MSG_RECOMMEND_POT", "Add a pot to cook this in."),
				I18nString.GetInstance().Get("Global_AddPot_Label", "Add pot"), I18nString.GetInstance().Get("Global_Back_Label", "Back"),
				() => { Repository.Instance.Pots.AddPot(new Pot()); OnAddPotClicked(); }, null, true, true);
		}

		/// <summary>
		/// Called when the user selects a <see cref="CuttingStyleRow"/> in the "BaseRecipe" view.
		/// /// </summary>
		/// <param name="row">the row the user selected</param>
		/// <param name="setup">the setup corresponding to the row that was selected</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnCuttingStyleRowSelected(ICuttingStyleRow row, CookSetupBaseRecipe setup)
		{
			// update the pan and pot in case something changed in the recipe
#if OTHER_APP_POTS
			SettingsHelper.Instance.SavePotSetting(_recipeViewModel.RecipeDetail);

			if (SettingsHelper.Instance.PotChosen())
			{
				_recipeViewModel.AddToScenario(null, (CookSetup)setup);
				_recipeViewModel.MyChoseCookSetupEvent(setup);
				_navigationService.NavigateTo(ViewNavigation.BaseRecipe_To_WorkingStep);
			}
			else
			{
				ChosenCookSetup = setup;
			}
#else
			_recipeViewModel.OnCuttingStyleRowSelected(row, setup);
			ChosenCookSetup = setup;
#endif
		}

		/// <summary>
		/// Opens a legal pop up.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnInfoButtonClicked()
		{
#if OTHER_APP_HELP
			_recipeViewModel.MyRequestedHelpEvent(this, new RequestHelpEventArgs("lorritor_app/pages/recipe_details/specification_details/legal_help", ShowBackButton: true));
#else
			var help = SimpleIoc.Default.GetInstance<WebViewModel>();
			help.Link = $"{CloudStorage.HomeAddress}/{CloudStorage.HelpPageUrl}/lorritor_app/pages/recipe_details/specification_details/legal_help";
			_navigationService.NavigateTo(ViewModelLocator.WebPageKey, help.Link);
#endif
		}

		#endregion
		
		/// <summary>
		/// Prepares and starts a cooking process.
		/// Will send a cooking invitation at the end.
		/// </summary>
		/// <param name="chosenCookSetup">The <see cref="CookSetup"/> that was chosen by the user before he started the cooking process.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnStartCookAssistantClicked(CookSetup chosenCookSetup = null)
		{
#if OTHER_APP_PROGRAMS
			switch (_recipeViewModel.RecipeDetail.Preparation.Type)
			{
				case RecipeType.Scenario:
					{
						CookControllerScenario scenario = _recipeViewModel.WorkingStepVM.Scenario;

						_recipeViewModel.MyRequestedCookingEvent(new CookStartMessage(scenario));

						if (PreheatingDone)
						{
							_recipeViewModel.MyStatusReportEvent(this, new StatusReportEventArgs("PreHeating", "Finished"));
						}

						return;
					}
				case RecipeType.Program:
					{
						var tip = new List<ICookingTip>();
						AddPreparationToParameters(_recipeViewModel.RecipeDetail.CookingPrerequisites); // add parameter when cooking program is selected
						tip.AddRange(_recipeViewModel.RecipeDetail.CookingPrerequisites.Select(pr => new KeyValueTip(pr.Key, pr.Value)));

						_recipeViewModel.StartProgramUsingHSM();

						Analytics.TrackEvent("Started a Program", new Dictionary<string, string>
						{
							{ "Recipe", _recipeViewModel.RecipeDetail.Title },
							{ "CookingProgram", chosenCookSetup?.ProgramRecipeData?.Title },
							{ "AppType", "ECO S" }
						});

						return;
					}
			}
#else
			try
			{
				_recipeViewModel.DoLoadAssistant(new AssistantSelector().Select((chosenCookSetup ?? ChosenCookSetup)?.Scenario ?? _scenario));
			}
			catch (CookParameterBuilder.PotTooSmallException)
			{
				DialogService.ShowMessage(I18nString.GetInstance().Get("alert_attention", "Attention"), I18nString.GetInstance().Get(Texts.Dialog.Body.CookProcessErrorPotTooSmall, "The pot is too small for this recipe."),
					I18nString.GetInstance().Get("ok_button", "OK"), null, null, null, false, false);
			}
#endif
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnRecipeViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "RecipeDetail")
			{
#if OTHER_APP_PROGRAMS
				TemporaryPreparationTitle = null;
#endif
			}
		}

#if OTHER_APP_PROGRAMS
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddPreparationToParameters(List<VisibleKeyValue> keyValues) 
		{
			SettingsHelper.Preparation storedPreparation = SettingsHelper.Instance.GetPreparationFromRecipeId(_recipeViewModel.RecipeDetail.Id);
			string consistency = LocalizationHelper.Instance[storedPreparation.Consistency.ToString()];
			string doneness = LocalizationHelper.Instance[storedPreparation.Doneness.ToString()];
			string preparationType;
			
			if (_recipeViewModel.IsRecipePreselected()) // the recipe was called from OOB
				preparationType = _recipeViewModel.RecipeWithPreselection.RecipeAsModel.UserSetting.PreparationType.ToFormattedText();
			else // the recipe was called from the MainScreen
				preparationType = _recipeViewModel.RecipeDetail.Preparation.Title;

			keyValues.Insert(0, new VisibleKeyValue(LocalizationHelper.Instance["PREPARATION_KEY"], preparationType,
				shouldShowInCompactMode: true, displayIndex: 0));

			int COOKINGPREREQUISITES_DISPLAY_INDEX = 1; // we use a dummy display index for the second preparation parameter (consistency/doneness) since it is a key value pair.

			if (consistency != null)
				keyValues.Insert(1, new VisibleKeyValue(LocalizationHelper.Instance["CONSISTENCY"], consistency,
					shouldShowInCompactMode: true, displayIndex: COOKINGPREREQUISITES_DISPLAY_INDEX));

			if (doneness != null)
				keyValues.Insert(1, new VisibleKeyValue(LocalizationHelper.Instance["DONENESS"], doneness,
					shouldShowInCompactMode: true, displayIndex: COOKINGPREREQUISITES_DISPLAY_INDEX));
		}
#endif
	}
}
