using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.Data;
using BrileRia.Messages;
using BrileRia.Resources;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using BrileRia.Utils;
using BrileRia.Views.Components;
using BrileRia.Views.DialogWindow;
using BrileRia.Views.Dialogs;
using Newtonsoft.Json;
using RecipeDatabaseClient.Dtos;
using RecipeDatabaseClient.Filters;
using static RecipeDatabaseClient.Filters.FilterBaseRecipe;
using RecipeDatabaseClient.Helpers;
using RecipeDatabaseClient.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrileRia.I18n;
using Messenger = GalaSoft.MvvmLight.Messaging.Messenger;

namespace BrileRia.ViewModel.MainVM
{
  public class RecipeFilterViewModel : ViewModelBase
  {
    // Constants
    private readonly TextInputDebouncer _textInputDebouncer = new();
    private const int ImageBarAllOff = -1;// Special value that triggers all bars off

    // Services
    private IRestService _restService;
    private IMainThreadDispatcherService _mainDispatcher;

    // Class internal fields
    private string _currentSearchText;
    private IImageBar _difficulty;
    private int _currentDifficulty = DefaultFilter.Difficulty;
    private IImageBar _duration;
    private int _currentDuration = DefaultFilter.Duration;
    private Action _onTreeUpdate;

    private RecipeDatabaseClient.Filters.BaseFilter _currentFilter;
    private RecipeDatabaseClient.Filters.BaseFilter _currentFavoriteFilter;

    public BaseRecipe PersistentFilterkind { get; set; } = BaseRecipe.All;
    public RecipeDatabaseClient.Filters.BaseFilter PersistentFilter { get; set; }

    // Fields that control the scrollable list of recipes.
    public EnhancedObservableCollection<Recipe> Recipes { get; }
    /// <summary>
    /// The list shown: the favourites while they are visible, else the recipes.
    /// </summary>
    public EnhancedObservableCollection<Recipe> AllRecipes => FavoriteVisible ? RecipeFavoriteLoader.Recipes : Recipes;
    public RecipeLoader RecipeLoader { get; }
    public RecipeLoader RecipeFavoriteLoader { get; }

    public int RecipesPageSize { get; set; }

    // Fields managing the visibility of filter items
    private FilterTreeNode _filterTreeRootNode;
    private bool _filterVisible;
    private string _filterTitle;
    private bool _filterActive;
    private bool _favoriteVisible;
    private bool _recipesLoading;

    public bool AnyFilterActive { get; private set; } = false;
    public List<Cookware> SelectedCookware { get; private set; } = new();
    public FilterTreeNode FilterTreeRootNode { get => _filterTreeRootNode; private set => Set(ref _filterTreeRootNode, value); }
    public bool FilterVisible { get => _filterVisible; private set => Set(ref _filterVisible, value); }
    public string FilterTitle { get => _filterTitle; private set => Set(ref _filterTitle, value); }
    public bool FilterActive { get => _filterActive; private set => Set(ref _filterActive, value); }
    public bool FavoriteVisible
    {
      get => _favoriteVisible;
      private set
      {
        if (Set(ref _favoriteVisible, value))
          RaisePropertyChanged(nameof(AllRecipes));
      }
    }
    public bool RecipesLoading { get => _recipesLoading; private set => Set(ref _recipesLoading, value); }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RecipeFilterViewModel(IRestService restService, IMainThreadDispatcherService dispatcher)
    {
      _restService = restService;
      _mainDispatcher = dispatcher;

      RecipeLoader = new RecipeLoader();
      RecipeFavoriteLoader = new RecipeLoader();
      Recipes = RecipeLoader.Recipes;
      RecipesPageSize = RecipeLoader.DefaultPageSize;
      
      RecipeLoader.RecipesLoading += HandleLoadingRecipes;

      Messenger.Default.Register<RestClientMessage.Language>(this, HandleLanguageChanged);
   }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Cleanup()
    {
      base.Cleanup();

      RecipeLoader?.Dispose();
      RecipeFavoriteLoader?.Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTreeUpdateAction(Action onTreeUpdate)
    {
      _onTreeUpdate = onTreeUpdate;
    }
  
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFilterLoaded(IImageBar difficulty, IImageBar duration)
    {
      _difficulty = difficulty;
      _duration = duration;
      difficulty.SelectedAction = DifficultySelected;
      duration.SelectedAction = DurationSelected;
      if (FilterTreeRootNode == null)
      {
        _currentFilter = new BaseFilter { FilterParams = { PersistentFilter = new FilterParams() } };
        CreateFilterTree();
      }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFilterTreeChanged()
    {
      FilterVisible = true;
      // reset filter to default values
      _difficulty.Value = ImageBarAllOff;
      DifficultySelected(ImageBarAllOff);
      _duration.Value = ImageBarAllOff;
      DurationSelected(ImageBarAllOff);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSearchTextChanged(string text)
    {
      _textInputDebouncer.Register(() => SearchText(text));
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFilterToggleClicked()
    {
      // this triggers the whole visibility
      FilterVisible = !FilterVisible;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFilterInfoClicked()
    {
#if DIALOGS
      // Create a Dialog for selection of filters
      var dialog = new SelectFilterDialog(FilterTreeRootNode.Children);
      dialog.Close = (status) =>
      {
        FilterTreeNode selectedBranches = dialog.SelectedNode;
        ResetFilter();

        if (!FilterTreeRootNode.Apply(selectedBranches, ref _currentFilter, context: this))
        {
          RecipeLogger.Log(RecipeLogger.RecipeDbError, $"The root node Apply method should never fail");
        }

        FilterRecipes();
        _onTreeUpdate?.Invoke();
      };

      dialog.OnDialogLoaded();
#endif
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFilterClearClicked()
    {
      ResetFilter();
      FilterRecipes();
      _onTreeUpdate?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFavoriteToggle()
    {
      // filtered when the favourites are shown, and when they are switched off over the recipes that loading them emptied
      if ((FavoriteVisible = !FavoriteVisible && Repository.Instance.RecipeFavorites.Any()) || !Recipes.Any())
      {
        FilterRecipes(favoriteButtonCheck: true);
      }
    } 

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ResetFilterSilently()
    {
      ResetFilter();
      FilterTreeRootNode.Apply(newFilter: _currentFilter, context: this, notify: false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ResetUserFilters()
    {
      ResetFilter();
      FilterTreeRootNode.Apply(newFilter: _currentFilter, context: this, notify: false);
      _onTreeUpdate?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ResetFilter()
    {
      if (_difficulty != null)
        _difficulty.Value = ImageBarAllOff;
      if (_duration != null)
        _duration.Value = ImageBarAllOff;
      _currentSearchText = "";
      _textInputDebouncer.StopToken();
      _currentDifficulty = DefaultFilter.Difficulty;
      _currentDuration = DefaultFilter.Duration;
      FilterTreeRootNode?.UnCheckChildren();
      if (_currentFilter != null)
        _currentFilter = new BaseFilter
        {
          FilterParams = { PersistentFilter = new FilterParams { UserFilters = { Kind = PersistentFilterkind } } }
        };
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CreateFilterTree()
    {
      Guard.NotNull(_currentFilter);
      FilterTreeRootNode = new FilterTreeNode("AllRecipes", null, 
        I18nString.GetInstance().Get("AllRecipes", "All recipes"), 
        Resources.Images.RecipeImage, _currentFilter);

      async Task PostInitAction()
      {
        PagedResult<Cookware> allCookware = await _restService.LoadAllCookware(new BaseFilter()
        {
          PagingParams = PagingHelper.AllCookwares
        });

        SelectedCookware = allCookware?.Items ?? new();
        PagedResult<Tag> allTags = await _restService.LoadAllTags(new BaseFilter());
        FilterTreeRootNode.AddChildItems(allTags?.Items ?? new());
        FilterTreeRootNode.AddChildItems(SelectedCookware);
        _onTreeUpdate?.Invoke();
      }

      FilterTreeRootNode.Init(async () => { await PostInitAction(); });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FilterRecipes(bool filterOptionally = false, bool favoriteButtonCheck = false)
    {
      // Nothing can be filtered before the filter tree is initialized.
      if (FilterTreeRootNode == null)
        return;

      bool skipSearchText = string.IsNullOrEmpty(_currentSearchText);
      bool search = !skipSearchText;
      bool skipFavoriteEmptyDialog = favoriteButtonCheck;

      async Task<bool> LoadRecipesCoreAsync(BaseFilter filter, int pageSize)
      {
        RecipeFavoriteLoader.Reset();
        RecipeLoader.Reset();

        if (FavoriteVisible && !TopRecipeLoader.FavoriteActive(filter))
        {
          // We directly load the recipes favorites, as this is the central entry point for the favorites
          // view. This makes sure the view is opened only with recipes available.
          await RecipeFavoriteLoader.LoadRecipesAsync(filter, pageSize);
          if (RecipeFavoriteLoader.Recipes.FirstOrDefault() != null)
          {
            _onTreeUpdate?.Invoke();
            _currentFilter = filter;
            _currentFavoriteFilter = filter;
            return true;
          }
          else
          {
            // If we cannot load any favorites this might be a global search.
            // Therefore we create a new tree, which act as a global search in this case.
            var tempFilter = new BaseFilter()
            {
              FilterParams = new()
              {
                UserFilters = filter.FilterParams.UserFilters
              }
            };

            if (await RecipeLoader.GetPagedResultWithUserFilters(tempFilter, pageSize, createPageTree: false))
            {
              RecipeLoader.TopRecipesPage.CreateRecipeTree(filter, _restService);
              RecipeLoader.Recipes.Clear();
              _currentFilter = filter;
              return true;
            }
            else
            {
              RecipeFavoriteLoader.TopRecipesPage = null;
              if (!skipFavoriteEmptyDialog)
              {
                _currentFavoriteFilter = FilterTreeRootNode.CopyFilter;
                DialogService.ShowMessage("", I18nString.GetInstance().Get("NoFavoriteFound", "No favourite recipe found."), I18nString.GetInstance().Get("ok_button", "OK"), null, null, null, false, false);
              }
              skipFavoriteEmptyDialog = false; // In this case we already showed the dialog.
              return false;
            }
          }
        }
        else
        {
          if (await RecipeLoader.GetPagedResultWithUserFilters(filter, pageSize))
          {
            RecipeLoader.TopRecipesPage.CreateRecipeTree(filter, _restService);
            _currentFilter = filter;

            // If no load of top recipes page is needed we can refresh the tree immediatly
            _onTreeUpdate?.Invoke();

            return true;
          }
          else
            return false;
        }
      }

      if (AnyFilterActive = FilterTreeRootNode.IsFilterActive || search || _currentDifficulty != DefaultFilter.Difficulty || _currentDuration != DefaultFilter.Duration)
      {
        BaseFilter filter = null;
        if (favoriteButtonCheck)
        {
          // For favorites we don't need to extract the filterparameters from the filter tree.
          // We extract the current persistent filter.
          filter = _currentFavoriteFilter ?? _currentFilter;
        }
        else
        {
          FilterTitle = FilterTreeRootNode.ExtractFilterParameters(_currentSearchText, _currentDifficulty, _currentDuration,
              filter = new());
          FavoriteVisible = filter.FilterParams.PersistentFilter.UserFilters.UserFavorites ??
                            Repository.Instance.RecipeFavorites.Any();
          if (filterOptionally)
            // The filter to which we want to switch isn't applied yet.
            // Therefore we need to overwrite the current filter.
            FilterTreeRootNode.CopyFilter = filter;
          else
            _currentFilter = filter;
        }

        LoadRecipesCoreAsync(filter, RecipesPageSize).ContinueWith((t) =>
        {
          if (t.Result && filterOptionally)
          {
            if (FavoriteVisible)
              Messenger.Default.Send(new FilterFavoriteMessage.FilterOptionallyChanged(FilterMessage.QuestionDialog));
            else
              Messenger.Default.Send(new FilterMessage.FilterOptionallyChanged(FilterMessage.QuestionDialog));
          }
        });
      }
      else // Nothing is selected
      {
        if (!AnyFilterActive || !string.IsNullOrEmpty(_currentSearchText))
        {
          if (search && RecipeLoader.CurrentPage != null)
            _currentFilter.FilterParams.SearchString = null; // to make sure no value is left from the search before

          ResetFilter();
          FilterTreeRootNode.Apply(newFilter: _currentFilter, context: this);

          if (FavoriteVisible && !TopRecipeLoader.FavoriteActive(_currentFilter))
          {
            RecipeFavoriteLoader.Initialize();
            if (RecipeFavoriteLoader.Recipes.FirstOrDefault() == null)
            {
              if (!skipFavoriteEmptyDialog)
              {
                _currentFavoriteFilter = FilterTreeRootNode.CopyFilter;
                DialogService.ShowMessage("", I18nString.GetInstance().Get("NoFavoriteFound", "No favourite recipe found."), I18nString.GetInstance().Get("ok_button", "OK"), null, null, null, false, false);
              }
            }
          }
          else
          {
            RecipeLoader.Reset();
            LoadRecipesCoreAsync(_currentFilter, RecipesPageSize);
          }
        }
      }

      void filterChanged(bool dialogShown)
      {
        // This is set to enable a filter check, whenever another recipe
        // is clicked on for viewing
        Messenger.Default.Send(new RecipeMessage.RecipeSwitch(dialogShown));
      }

      FilterAllRecipesActive ifilterActive = new();
      bool active = true;

      // This can only be the case in the favorite recipes view and the filter is active
      if (FavoriteVisible && TopRecipeLoader.FavoriteActive(_currentFilter))
      {
        void updateFilter()
        {

          // If we switch back to the all recipes view, we don't have to restore 
          // the whole filter. It's sufficent to restore the PersistentFilter.
          if (filterOptionally)
          {
            FilterTreeRootNode.CopyFilter.FilterParams.UserFilters =
            _currentFavoriteFilter.FilterParams.UserFilters;
          }
        }

        if (filterOptionally)
        {
          filterChanged(true);
        }
        else
        {
          async Task restoreFilter(BaseFilter filter)
          {
            ResetFilter();
            await FilterTreeRootNode.AsyncApply(newFilter: filter, context: this, notify: false);
            SearchText(filter.FilterParams.SearchString ?? "");
          }

          if (skipFavoriteEmptyDialog)
          {
            ifilterActive.FavoritesActive = active = false;

            restoreFilter(_currentFilter);
          }
          else
          {
            _currentFavoriteFilter = FilterTreeRootNode.CopyFilter;
            restoreFilter(_currentFilter).ContinueWith((_) =>
            {
              _currentFavoriteFilter.FilterParams.PagingParams = new();
              _currentFilter.FilterParams.PagingParams = new();
            });
          }
          updateFilter();
        }
      }
      ifilterActive.RecipesActive = !active;

      if (filterOptionally)
      {
        FilterTreeRootNode.Notify(ifilterActive);    
      }
      else
      {
        RecipeDbHelper.SearchRecipeContext.FilterActive = ifilterActive;
        filterChanged(false);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void HandleLanguageChanged(RestClientMessage.Language message)
    {
      // reset filter to default values
      OnFilterClearClicked();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void HandleLoadingRecipes(object sender, bool e)
    {
      _mainDispatcher.BeginInvokeOnMainThread(() => RecipesLoading = e);
    }

    //-----------------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void DifficultySelected(int difficulty)
    {
      _currentDifficulty = difficulty;
      FilterRecipes();
    }

    //-----------------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void DurationSelected(int duration)
    {
      _currentDuration = duration;
      FilterRecipes();
    }

    //-----------------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SearchText(string searchText)
    {
      _currentSearchText = searchText;
      FilterRecipes();
    }

    /// <summary>
    /// The search text the list is filtered with.
    /// </summary>
    public string CurrentSearchText => _currentSearchText;

    /// <summary>
    /// Loads the page after the last one of the list shown, when there is one (the view reached the end of the list).
    /// </summary>
    public void OnRecipeFiltered(object sender, EventArgs e)
    {
      var loader = FavoriteVisible && RecipeFavoriteLoader.CurrentPage != null ? RecipeFavoriteLoader : RecipeLoader;
      if (loader.CurrentPage?.Next != null)
        loader.LoadRecipesAsync(loader.CurrentFilter, RecipesPageSize);
    }

    //-----------------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetTexts()
    {
    }
  }
}
