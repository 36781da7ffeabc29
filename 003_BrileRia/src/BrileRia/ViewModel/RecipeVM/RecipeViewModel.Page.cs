using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Views.Components;
using GalaSoft.MvvmLight.Ioc;
using RecipeDatabaseClient.Models;
using static BrileRia.Messages.RestClientMessage;

namespace BrileRia.ViewModel.RecipeVM
{
    /// <summary>
    ///     The recipe page's loading: the recipe detail for a number of persons, the cookware chosen for the recipe and the
    ///     rows of its cook setups.
    /// </summary>
    public partial class RecipeViewModel
    {
        private Cookware _chosenCookware;
        private Xamarin.Forms.ImageSource _dishImage;

        /// <summary>
        ///     A recipe page opened from the start screen with the cookware the recipes are filtered with; the services are
        ///     the registered ones.
        /// </summary>
        /// <param name="cookware">the cookware the recipes are filtered with</param>
        /// <param name="stackIndex">the place of the page in the start screen's stack of recipe pages</param>
        public RecipeViewModel(List<Cookware> cookware, int stackIndex)
            : this(SimpleIoc.Default.GetInstance<IRestService>(), SimpleIoc.Default.GetInstance<INavigationService>(),
                SimpleIoc.Default.GetInstance<MainVM.StartScreenViewModel>(), SimpleIoc.Default.GetInstance<ISystemService>(),
                SimpleIoc.Default.GetInstance<IMainThreadDispatcherService>(), Xamarin.Forms.DependencyService.Get<ILocalNotificationService>())
        {
            StackIndex = stackIndex;
            BaseRecipeViewModel = new BaseRecipeViewModel(this);
        }

        /// <summary>
        ///     The place of the page in the start screen's stack of recipe pages.
        /// </summary>
        public int StackIndex { get; }

        /// <summary>
        ///     Whether the page shows the recipe opened last.
        /// </summary>
        public bool IsActiveRecipe { get; set; }

        /// <summary>
        ///     The cookware chosen for the recipe, the one its food is set for.
        /// </summary>
        public Cookware ChosenCookware => _chosenCookware;

        /// <summary>
        ///     The recipe's image as loaded with its detail.
        /// </summary>
        public System.IO.MemoryStream ImageFile { get; set; }

        /// <summary>
        ///     The recipe's image the page shows, read from <see cref="ImageFile"/>.
        /// </summary>
        public Xamarin.Forms.ImageSource DishImage
        {
            get => _dishImage;
            set => Set(ref _dishImage, value);
        }

        /// <summary>
        ///     Shows the recipe with its detail, as downloaded for the persons of its first entity.
        /// </summary>
        public void LoadRecipe(Recipe recipe, RecipeDetail detail)
        {
            SetRecipe(recipe);
            IsFavorite = Repository.Instance.RecipeFavorites.Any(favorite => favorite.RecipeID == recipe.Id.ToString());
            LastSelectedPersonsAmount = (int)detail.RecipeEntities[0].PersonsCalculated;
            RecipeDetail = detail;
        }

        /// <summary>
        ///     Keeps the cookware the recipes are filtered with.
        /// </summary>
        public void LoadCookware(List<Cookware> cookware)
        {
            _currentCookwareFilter.Clear();
            _currentCookwareFilter.AddRange(cookware);
        }

        /// <summary>
        ///     Shows the recipe's title.
        /// </summary>
        private void SetRecipe(Recipe recipe)
        {
            RecipeTitle = recipe.Label;
        }

        /// <summary>
        ///     Loads the recipe detail with the amounts for the given number of persons; the rest service sends it.
        /// </summary>
        private void LoadRecipeDetail(Recipe recipe, int persons)
        {
            RecipeDetailIsLoading = true;
            LastSelectedPersonsAmount = persons;
            Task.Run(() => _restService.LoadRecipeDetail(recipe, persons));
        }

        /// <summary>
        ///     Shows the row as the selected one and the row selected before as not.
        /// </summary>
        private void SetRowState(ICuttingStyleRow row)
        {
            if (_selectedCuttingStyleRow != null)
            {
                _selectedCuttingStyleRow.Selected = false;
            }
            row.Selected = true;
        }

        /// <summary>
        ///     Sets the field without the actions that its property runs, only telling that it changed.
        /// </summary>
        private void SetWithoutRun<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            Set(ref field, value, propertyName);
        }

        /// <summary>
        ///     Sets the food (the recipe entity) for the cookware if the recipe is cooked in it, and shows it.
        /// </summary>
        /// <returns>whether the recipe is cooked in the cookware</returns>
        private bool SetFoodForCookwareIfMatches(Cookware cookware)
        {
            var entity = RecipeDetail?.RecipeEntities.FirstOrDefault(it => it.SupportedCookware.Any(supported => supported.Id == cookware?.Id));
            if (entity == null)
            {
                return false;
            }
            _chosenCookware = cookware;
            RecipeEntity = entity;
            Collection.LoadRecipe(_categoryTitleProvider, Recipe, entity);
            return true;
        }

        /// <summary>
        ///     Gives the parameters of the recipe's parts the quantities kept for them (its custom parameters).
        /// </summary>
        private void LoadCustomParameters()
        {
            foreach (var custom in Repository.Instance.RecipeCustomParameters.Where(custom => custom.RecipeEntityID == Recipe.Id.ToString()).ToList())
            {
                var parts = RecipeDetail.RecipeEntities.SelectMany(entity => entity.RecipePartEntities).Where(part => part.Order.ToString() == custom.RecipePartOrder);
                foreach (var parameter in parts.SelectMany(part => part.Parameters).Where(parameter => parameter.ParameterIdentification == custom.ParameterType))
                {
                    parameter.Quantity = (float)custom.Quantity;
                }
            }
        }

        /// <summary>
        ///     Keeps the chosen cookware as the recipe's.
        /// </summary>
        private void SelectedCookwareChangeEvent()
        {
            Repository.Instance.RegisterOrUpdateRecipeCookwareFavorite(Recipe.Id.ToString(), _chosenCookware.Id.ToString());
        }
    }
}
