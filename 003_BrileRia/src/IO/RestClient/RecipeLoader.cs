using GalaSoft.MvvmLight.Messaging;
using BrileRia.Data;
using BrileRia.Messages;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Utils;
using RecipeDatabaseClient.Dtos;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.Helpers;
using RecipeDatabaseClient.Models;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Messenger = GalaSoft.MvvmLight.Messaging.Messenger;

namespace BrileRia.ViewModel.MainVM
{
  public class RecipeLoader: IDisposable
  {
    public const int DefaultPageSize = 20;
    public const string DemoBaseRecipeId = "a92e9f29-2af9-46f6-80ea-3f26c6a2dc9b";

    private readonly IRestService _restService;

    // Members needed to handle the paging feature
    private PagedResult<Recipe> _currentPage = null;
    public EnhancedObservableCollection<Recipe> Recipes { get; private set; } = new();
    private CancellationTokenSource _cancelTokenSource;
    private Recipe _demoBaseRecipe;
    private BaseFilter _currentFilter;
    private bool _isFirstRecipesPageLoading;
    public EventHandler<bool> RecipesLoading;

    // Must be public for gui binding
    [MethodImpl(MethodImplOptions.NoInlining)]
    public RecipeLoader() 
    {
      _restService = DependencyService.Get<IRestService>();
      Messenger.Default.Register<RestClientMessage.Language>(this, HandleRestClientMessageLanguage);
    }

    /// <summary>
    /// The page of recipes loaded last.
    /// </summary>
    public PagedResult<Recipe> CurrentPage => _currentPage;

    /// <summary>
    /// Forgets the loaded recipes and pages.
    /// </summary>
    public void Reset()
    {
      _cancelTokenSource?.Cancel();
      _cancelTokenSource = null;
      _currentPage = null;
      _currentFilter = null;
      Recipes.Clear();
    }

    /// <summary>
    /// Loads a page of the recipes that pass the filter into <see cref="Recipes"/>: the first page for a new filter,
    /// then each call the page after the current one.
    /// </summary>
    public async Task LoadRecipesAsync(BaseFilter filter, int pageSize)
    {
      // Filters are compared by reference, so a new filter object with the same content still
      // resets and loads from the first page.
      if (filter != _currentFilter)
        Reset();
      _currentFilter = filter;
      _isFirstRecipesPageLoading = _currentPage == null;
      // The local copy keeps this call's source: a Reset during the await cancels it, so the late
      // page is dropped even after a newer load has replaced the field.
      var cancelTokenSource = _cancelTokenSource = new CancellationTokenSource();

      RecipesLoading?.Invoke(this, true);
      try
      {
        var page = _isFirstRecipesPageLoading
          ? await _restService.LoadRecipes(filter, pageSize)
          : await _restService.LoadNextRecipes(_currentPage);
        // The token is never passed to the REST call, so cancelling only discards the result. A
        // null or discarded page leaves _currentPage as it was, so the next call asks for the same
        // page again.
        if (page != null && !cancelTokenSource.IsCancellationRequested)
        {
          _currentPage = page;
          Recipes.AddRange(page.Items);
        }
      }
      finally
      {
        // This runs on failure too, so RecipesLoading is always raised false after each true.
        _isFirstRecipesPageLoading = false;
        RecipesLoading?.Invoke(this, false);
      }
    }

    /// <summary>
    /// The filter of the recipes loaded.
    /// </summary>
    public BaseFilter CurrentFilter => _currentFilter;

    /// <summary>
    /// The first page of the recipes of the filter the user chose.
    /// </summary>
    public TopRecipeLoader TopRecipesPage { get; set; }

    /// <summary>
    /// Loads the first page of the recipes that pass the filter (search text, tags, cookware, difficulty, duration,
    /// kind and favourites); tells whether the server answered.
    /// </summary>
    public async Task<bool> GetPagedResultWithUserFilters(BaseFilter filter, int pageSize, bool createPageTree = true)
    {
      Reset();
      await LoadRecipesAsync(filter, pageSize);
      // Stays null when the server gave no page, so callers must check the return value.
      TopRecipesPage = _currentPage == null ? null : new TopRecipeLoader(_currentPage);
      if (createPageTree)
        TopRecipesPage?.CreateRecipeTree(filter, _restService);
      return _currentPage != null;
    }

    /// <summary>
    /// Loads the first page of the user's favourite recipes (Repository's favourites).
    /// </summary>
    public void Initialize()
    {
      var favorites = new FilterParams
      {
        UserFilters = { UserFavorites = true, Favorites = Repository.Instance.RecipeFavorites.Select(favorite => favorite.RecipeID).ToList() }
      };
      // Blocks the caller until the first favourites page has loaded.
      LoadRecipesAsync(new BaseFilter { FilterParams = { PersistentFilter = favorites } }, DefaultPageSize).GetAwaiter().GetResult();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      // Without this the messenger keeps calling Reset on a disposed loader.
      Messenger.Default.Unregister(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void HandleRestClientMessageLanguage(RestClientMessage.Language obj)
    {
      Reset();
    }
  }
}
