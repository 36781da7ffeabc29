using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.ViewModel.MainVM;
using BrileRia.ViewModel.RecipeVM;
using BrileRia.Views.Components;
using GalaSoft.MvvmLight.Ioc;
using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Models;
using RecipeDatabaseClient.RecipePresentation;
using Tests.Start;
using Xunit;

namespace Tests.RecipePage
{
    /// <summary>
    /// The recipe page (J7) opened from the start screen, through the start's registration against the recipe server
    /// stand-in; the test plays the page's view.
    /// </summary>
    public class RecipePageTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public RecipePageTests(RecipeServerFixture server)
        {
            _server = server;
        }

        internal class Chooser : ICookwareChooser
        {
            public List<Cookware> Listed { get; private set; } = new List<Cookware>();
            public Action<Cookware> ChoseCookwareEvent { get; set; }
            public string DisplayedValue { get; set; }
            public Cookware SelectedItem { get; set; }
            public bool IsPotInfoItemListed(Cookware cookware) => Listed.Contains(cookware);
            public void Sort(IEnumerable<Cookware> cookwares) => Listed = cookwares.ToList();
            public event EventHandler VisibilityChanged { add { } remove { } }
        }

        /// <summary>
        /// Completes when the page has built the recipe detail it loads.
        /// </summary>
        private static Task Built(RecipeViewModel page)
        {
            var built = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            page.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(RecipeViewModel.RecipeDetailViewIsBuilding) && !page.RecipeDetailViewIsBuilding)
                    built.TrySetResult();
            };
            return built.Task;
        }

        /// <summary>
        /// Clicks the recipe in the start screen's list and, as the page's view does, gives the page its chooser.
        /// </summary>
        internal static async Task<RecipeViewModel> OpenAsync(StartScreenViewModel start, RecipeFilterViewModel filter, string label, Chooser chooser)
        {
            var opened = new TaskCompletionSource<RecipeViewModel>(TaskCreationOptions.RunContinuationsAsynchronously);
            start.OnRecipeClicked(filter.AllRecipes.ToList().FindIndex(recipe => recipe.Label == label));
            SimpleIoc.Default.GetInstance<IMainThreadDispatcherService>().BeginInvokeOnMainThread(() =>
            {
                var page = start.RecipeViewModelStack.Last();
                var built = Built(page);
                page.InitViews(chooser);
                built.ContinueWith(task => opened.TrySetResult(page));
            });
            return await opened.Task;
        }

        internal static async Task<(StartScreenViewModel Start, RecipeFilterViewModel Filter)> OpenRecipesAsync(RecipeServerFixture server)
        {
            var (start, filter) = await StartScreenTests.OpenMainAsync(server);
            var loaded = StartScreenTests.Loaded(filter.RecipeLoader);
            start.OnStartCellClicked(StartScreenViewModel.StartScreenCell.Recipes);
            await loaded;
            return (start, filter);
        }

        private static List<ISectionEntry> Ingredients(RecipeViewModel page) =>
            page.Collection.Categories.First(category => category.Title == "Ingredients").Sections.SelectMany(section => section.Entries).ToList();

        [Fact]
        public async Task OpenARecipeChangePersonsAndChooseItsCookware()
        {
            var (start, filter) = await OpenRecipesAsync(_server);
            var chooser = new Chooser();

            var page = await OpenAsync(start, filter, "Vegetable soup", chooser);

            Assert.Equal("Vegetable soup", page.RecipeTitle);
            Assert.Equal(2, page.LastSelectedPersonsAmount);
            var sections = page.Collection.Categories.Where(category => category.Sections.Count > 0).ToList();
            Assert.Equal(new[] { "Ingredients", "Preparation", "Cooking" }, sections.Select(category => category.Title));
            Assert.Equal(new[] { "300g", "200g", "1l" }, Ingredients(page).Select(entry => entry.TitleAux));
            Assert.Equal(2, sections[2].Sections.Single().Entries.Count);
            Assert.IsType<TimerScenario>(sections[2].Sections.Single().CookScenario);
            Assert.Equal(new[] { "Duromatic Comfort", "Duromatic cooker" }, chooser.Listed.Select(cookware => cookware.Label));
            Assert.Equal("Duromatic Comfort", chooser.DisplayedValue);

            var built = Built(page);
            page.OnIncrementPersonsClicked();
            await built;
            built = Built(page);
            page.OnIncrementPersonsClicked();
            await built;
            Assert.Equal(4, page.LastSelectedPersonsAmount);
            Assert.Equal(new[] { "600g", "400g", "2l" }, Ingredients(page).Select(entry => entry.TitleAux));

            chooser.ChoseCookwareEvent(chooser.Listed[1]);
            Assert.Equal("Duromatic cooker", chooser.DisplayedValue);

            var again = new Chooser();
            var reopened = await OpenAsync(start, filter, "Vegetable soup", again);
            Assert.NotSame(page, reopened);
            Assert.Equal("Duromatic cooker", again.SelectedItem.Label);
            Assert.Equal("Duromatic cooker", reopened.ChosenCookware.Label);
        }
    }
}
