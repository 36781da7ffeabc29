using GalaSoft.MvvmLight.Messaging;
using BrileRia.Data;
using BrileRia.Messages;
using BrileRia.Services;
using BrileRia.Utils;
using RecipeDatabaseClient.Dtos;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.Helpers;
using RecipeDatabaseClient.Models;
using System;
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
      if (filter != _currentFilter)
        Reset();
      _currentFilter = filter;
      _isFirstRecipesPageLoading = _currentPage == null;
      var cancelTokenSource = _cancelTokenSource = new CancellationTokenSource();

      RecipesLoading?.Invoke(this, true);
      try
      {
        var page = _isFirstRecipesPageLoading
          ? await _restService.LoadRecipes(filter, pageSize)
          : await _restService.LoadNextRecipes(_currentPage);
        if (page != null && !cancelTokenSource.IsCancellationRequested)
        {
          _currentPage = page;
          Recipes.AddRange(page.Items);
        }
      }
      finally
      {
        _isFirstRecipesPageLoading = false;
        RecipesLoading?.Invoke(this, false);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      Messenger.Default.Unregister(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void HandleRestClientMessageLanguage(RestClientMessage.Language obj)
    {
      Recipes.Clear();
    }
  }
}
