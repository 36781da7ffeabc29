using System.Runtime.CompilerServices;

namespace BrileRia.ViewModel.RecipeVM
{
	using validation;
	using ReadyForMigration.Cooking;
	using RecipeDatabaseClient.Cooking.Parameters.Appliances;
#if OTHER_APP_POTS
	using RecipeDatabaseClient.Cooking.Parameters.Cookware;
#endif
	using RecipeDatabaseClient.Models;
	using System.Collections.Generic;
	using System.Linq;
	using Services;
	using BrileRia.Storage;
#if OTHER_APP_POTS
	using Storage.Settings;
#endif
	using RecipeDatabaseClient.RecipePresentation;
	using Views.Components;

	public partial class CookwareChooserHandler
	{
		private readonly ICookwareChooser _chooser;
		private readonly RecipeViewModel _viewModel;

		public bool CookwareChooserVisible { [MethodImpl(MethodImplOptions.NoInlining)] get; }

		private RecipeDetail _recipeDetail;
		private List<Cookware> _filteredCookware;
		private Cookware _selectedCookware;

		public Cookware SelectedCookware
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_selectedCookware = value;
				_chooser.ChoseCookwareEvent = OnCookwareSelected;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CookwareChooserHandler(ICookwareChooser chooser, RecipeViewModel vm, List<Cookware> filteredCookware) : this(chooser, filteredCookware)
		{
			_viewModel = vm;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CookwareChooserHandler(ICookwareChooser chooser, List<Cookware> filteredCookware)
		{
			_chooser = chooser;
			Init(filteredCookware);
		}

		/// <summary>
		/// Called when a <see cref="RecipeDetail"/> was updated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRecipeDetailChanged(RecipeDetail recipeDetail)
		{
			_recipeDetail = recipeDetail;
			List<Cookware> cookwares = GetChoosableCookwaresFromRecipeDetail(recipeDetail);

			_chooser.Sort(cookwares);

			Cookware listedCookware = _chooser.IsPotInfoItemListed(FavoriteCookware) ? FavoriteCookware : cookwares.FirstOrDefault();
			Cookware cookwareToSelect = _selectedCookware ?? listedCookware ?? cookwares.FirstOrDefault();

			_chooser.SelectedItem = cookwareToSelect;
			OnCookwareSelected(cookwareToSelect);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCookwareSelected(Cookware obj)
		{
			// the user chose a new pan, which contradicts the current pot: select an a pot that fits to the chosen cookware, if no such pot can be found, select cookware
#if OTHER_APP_POTS
			if (obj != null && SettingsHelper.Instance.PotSetting.Pot != null && SettingsHelper.Instance.PotSetting.Pot.DoesIntersectIn(CookwareType.MetalPlate, CookwareType.Wok, CookwareType.UniversalCookware) != obj.DoesIntersectIn(CookwareType.MetalPlate, CookwareType.Wok, CookwareType.UniversalCookware))
			{
				List<Cookware> cookwares = _recipeDetail.AffectedCookwareData.Where(c => c is Pot && ((Pot)c).ContainerType == (obj.DoesIntersectIn(CookwareType.MetalPlate, CookwareType.Wok, CookwareType.UniversalCookware) ? CookwareType.MetalPlate : CookwareType.Pot)) // select all pots of the given target pot type (pan/pot)
					.FilterBySize(_recipeDetail.IsForCookingAssistant())
					.OrderBy(c => ((Pot)c).Size)
					.ToList(); // order by size
				Cookware cookwareToSelect = (cookwares.FirstOrDefault(c => ((Pot)c).Size == ((Pot)obj).Size) ?? obj); // select corresponding size, then the given pan, then the smallest pot
				obj = cookwareToSelect;
			}
			if (_viewModel == null)
			{
				// cookware should be updated on every page of the workflow
				GlobalState.SelectedCookware = obj as Pot;
				ViewModelLocator.Instance.RecipeViewModel.AddToScenario((Pot)obj);
			}
#endif

#if OTHER_APP_POTS
			ChosenCookwareEventArgs eventArgs = _viewModel == null ? new ChosenCookwareEventArgs(obj, _filteredCookware) : new ChosenCookwareEventArgs(obj, _filteredCookware, _viewModel);
#endif
			_chooser.SelectedItem = obj;

			if (_viewModel != null && _chooser is ICookwareChooser)
			{
#if OTHER_APP_POTS
				Pot pot = _recipeDetail.RecipeType == RecipeType.Program && SettingsHelper.Instance.SelectedProgramSetup != null
					? (Pot)((ProgramRecipeData)SettingsHelper.Instance.SelectedProgramSetup.RecipeData).Cookware
					: _viewModel.RecipeDetail.AffectedCookwareData.Where(c => c is Pot).FirstOrDefault(p => ((Pot)p).Id == SettingsHelper.Instance.PotSetting.Pot?.Id);

				_recipeDetail.Cookware = pot ?? GetCookwareToSelect((Pot)obj);
#else
                _viewModel.SelectedCookware = obj;
#endif
				_viewModel.RecipeDetail = _recipeDetail;
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Init(List<Cookware> filteredCookware)
		{
#if OTHER_APP_POTS
			GlobalState.CookingMode = CookingMode.CookAssistant;
#endif
			_chooser.ChoseCookwareEvent = OnCookwareSelected;

			IEnumerable<Cookware> cookwares = filteredCookware;
			_chooser.Sort(cookwares);

			Cookware cookwareToSelect = _chooser.SelectedItem;
			// select chosen cookware in cookware picker. select the item and call the event
			if (cookwareToSelect != null)
				_chooser.SelectedItem = cookwareToSelect;
#if OTHER_APP_POTS
			else if (cookwares.Count() > 0)
			{
				Pot currentPot = SettingsHelper.Instance.PotSetting.Pot ?? SettingsHelper.Instance.ChosenProgram?.Cookware as Pot;
				if (currentPot != null)
				{
					Cookware showedCurrentPot = cookwares.FirstOrDefault(c => c.Id == currentPot.Id);
					cookwareToSelect = showedCurrentPot == null ? cookwares.First() : showedCurrentPot;
					_chooser.SelectedItem = cookwareToSelect;
				}
			}
#endif

			if (_recipeDetail != null && cookwareToSelect != null)
			{
				OnCookwareSelected(cookwareToSelect);
			}
#if OTHER_APP_POTS
			else
			{
				Pot currentPot = SettingsHelper.Instance.PotSetting.Pot ?? SettingsHelper.Instance.ChosenProgram?.Cookware as Pot;
				if (currentPot != null)
					SelectedCookware = currentPot;
			}
#endif
		}
	}
}
