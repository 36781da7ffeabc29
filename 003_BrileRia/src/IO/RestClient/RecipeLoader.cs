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
      Messenger.Default.Register<RestClientMessage.Language>(this, HandleRestClientMessageLanguage);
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
