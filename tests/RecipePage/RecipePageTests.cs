/*
 * Opens recipes from the start screen after a launch and plays the recipe page's view. It hands
 * the page a cookware chooser, waits for the page to finish building its detail, and reads the
 * built categories, sections and entries. The tests cover scaling ingredient amounts with the
 * number of persons and keeping the chosen cookware across openings. They also cover saving custom
 * cooking parameters, and a base recipe's cutting styles, added pot, help page and kept detail.
 * Built and OpenAsync turn the page's property changes and main-thread work into tasks the tests
 * can await.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.ViewModel;
using BrileRia.ViewModel.MainVM;
using BrileRia.ViewModel.RecipeVM;
using BrileRia.Platform.Views;
using BrileRia.Storage.Settings;
using BrileRia.Views.Components;
using BrileRia.Views.Dialogs;
using Xamarin.Forms;
using GalaSoft.MvvmLight.Ioc;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Models;
using RecipeDatabaseClient.RecipePresentation;
using Tests.Start;
using Xunit;

namespace Tests.RecipePage
{
    /// <summary>
    /// The recipe page opened from the start screen, through the start's registration against the recipe server
    /// stand-in; the test plays the page's view.
    /// </summary>
    public class RecipePageTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public RecipePageTests(RecipeServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Keeps what the page sorts into it as Listed. The page fills DisplayedValue and
        /// SelectedItem and assigns ChoseCookwareEvent, which a test calls to act as the user
        /// picking an item. Subscriptions to the visibility event are ignored.
        /// </summary>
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
        internal static Task Built(RecipeViewModel page)
        {
            // RunContinuationsAsynchronously keeps the awaiting test from running inside the
            // property-change handler that sets the result.
            var built = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            page.PropertyChanged += (sender, args) =>
            {
                // Reacts only when RecipeDetailViewIsBuilding turns false. The change to true at
                // the start of a build is ignored, and TrySetResult makes later builds harmless
                // once the task is complete.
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
            // The click passes the recipe's position in the filter's AllRecipes list, found by its
            // label.
            start.OnRecipeClicked(filter.AllRecipes.ToList().FindIndex(recipe => recipe.Label == label));
            // Once the click is handled, the new page is last on RecipeViewModelStack. InitViews
            // is called on the main thread as the view would call it, and Built is subscribed
            // before that call so the build it starts is not missed.
            SimpleIoc.Default.GetInstance<IMainThreadDispatcherService>().BeginInvokeOnMainThread(() =>
            {
                var page = start.RecipeViewModelStack.Last();
                var built = Built(page);
                page.InitViews(chooser);
                // Completes the outer task with the page once its build has finished.
                built.ContinueWith(task => opened.TrySetResult(page));
            });
            return await opened.Task;
        }

        internal static async Task<(StartScreenViewModel Start, RecipeFilterViewModel Filter)> OpenRecipesAsync(RecipeServerFixture server,
            StartScreenViewModel.StartScreenCell cell = StartScreenViewModel.StartScreenCell.Recipes)
        {
            var (start, filter) = await StartScreenTests.OpenMainAsync(server);
            // Subscribed before the cell click so the wait catches the load that the click starts.
            var loaded = StartScreenTests.Loaded(filter.RecipeLoader);
            start.OnStartCellClicked(cell);
            await loaded;
            return (start, filter);
        }

        /// <summary>
        /// Flattens the entries of every section in the Ingredients category, keeping their order.
        /// </summary>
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
            // Only categories with sections are kept, so sections[2] below is the Cooking
            // category.
            var sections = page.Collection.Categories.Where(category => category.Sections.Count > 0).ToList();
            Assert.Equal(new[] { "Ingredients", "Preparation", "Cooking" }, sections.Select(category => category.Title));
            Assert.Equal(new[] { "300g", "200g", "1l" }, Ingredients(page).Select(entry => entry.TitleAux));
            Assert.Equal(2, sections[2].Sections.Single().Entries.Count);
            Assert.IsType<TimerScenario>(sections[2].Sections.Single().CookScenario);
            Assert.Equal("Utensils:", page.Collection.Accessories.Title);
            Assert.Equal("Soup ladle", page.Collection.Accessories.Entries.Single().Title);
            Assert.Equal(new[] { "Duromatic Comfort", "Duromatic cooker" }, chooser.Listed.Select(cookware => cookware.Label));
            Assert.Equal("Duromatic Comfort", chooser.DisplayedValue);

            // Each click rebuilds the page, and awaiting each build before the next click keeps
            // the builds from overlapping. Going from 2 to 4 persons doubles every amount: 300g
            // becomes 600g and 1l becomes 2l.
            var built = Built(page);
            page.OnIncrementPersonsClicked();
            await built;
            built = Built(page);
            page.OnIncrementPersonsClicked();
            await built;
            Assert.Equal(4, page.LastSelectedPersonsAmount);
            Assert.Equal(new[] { "600g", "400g", "2l" }, Ingredients(page).Select(entry => entry.TitleAux));
            var cookSetup = page.Collection.Categories.Single(category => category.Title == "Cooking").Sections.Single().CookScenario.CookSetup;
            // The cooking setup keeps the original persons beside the calculated ones, here 2 and
            // 4.
            Assert.Equal((2f, 4f), (cookSetup.PersonsOriginal, cookSetup.PersonsCalculated));

            // Calling the event the page assigned acts as the user picking the second listed
            // cookware.
            chooser.ChoseCookwareEvent(chooser.Listed[1]);
            Assert.Equal("Duromatic cooker", chooser.DisplayedValue);

            // A fresh chooser on a new page shows the cookware picked before, so the choice
            // outlives the page it was made on.
            var again = new Chooser();
            var reopened = await OpenAsync(start, filter, "Vegetable soup", again);
            Assert.NotSame(page, reopened);
            Assert.Equal("Duromatic cooker", again.SelectedItem.Label);
            Assert.Equal("Duromatic cooker", reopened.ChosenCookware.Label);
        }

        private class ParameterView : IParameterView
        {
            public string DisplayedValue { get; set; }
        }

        /// <summary>
        /// The page's parameter entry, as its view shows it: the part's boil time and soft time changed, saved, and shown
        /// again when the recipe is opened later.
        /// </summary>
        [Fact]
        public async Task ACustomParameterIsKeptForTheRecipe()
        {
            var (start, filter) = await OpenRecipesAsync(_server);
            var navigation = SimpleIoc.Default.GetInstance<INavigationService>();
            // Subscribed before OnCollectionLoaded so the wait catches the load it starts.
            var loaded = StartScreenTests.Loaded(filter.RecipeLoader);
            start.OnCollectionLoaded();
            await loaded;
            var page = await OpenAsync(start, filter, "Boiled potatoes", new Chooser());
            Section Cooking(RecipeViewModel recipePage) => recipePage.Collection.Categories.Single(category => category.Title == "Cooking").Sections.Single();
            var entryOpened = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            // The entry view is reached through navigation; this event shows when it opens, and
            // that page's parameter is the Parameter being edited.
            navigation.NavigateToEvent += (sender, args) =>
            {
                if (args.UpcomingPage.PageKey == "ParameterEntryView")
                    entryOpened.TrySetResult();
            };

            page.OnSectionEntryClicked(Cooking(page).Parameters[0]);
            await entryOpened.Task;
            var parameter = (Parameter)navigation.CurrentPage.Parameter;
            parameter.Quantity = 420;
            var view = new ParameterView();
            // SaveAndUpdateParameter stores the value and writes its text into the given view, so
            // after the second call the view shows the second parameter, 1500 s.
            page.SaveAndUpdateParameter(parameter, view);
            Cooking(page).Parameters[1].Quantity = 1500;
            page.SaveAndUpdateParameter(Cooking(page).Parameters[1], view);
            Assert.Equal("1500 s", view.DisplayedValue);

            navigation.NavigateBack();
            navigation.NavigateBack();
            navigation.NavigateBack();
            var reopened = await OpenAsync(start, filter, "Boiled potatoes", new Chooser());
            // Quantity is nullable, hence the float? expected values; the reopened page reads both
            // saved values, 420 and 1500.
            Assert.Equal(new float?[] { 420, 1500 }, Cooking(reopened).Parameters.Select(p => p.Quantity));
            Assert.Equal(32, Cooking(reopened).CookScenario.GetTotalMinutes());
            // Replaces the values saved above for this recipe's part "1" with an empty set.
            Repository.Instance.SetRecipeCustomParameter(page.Recipe.Id.ToString(), "1", new Dictionary<DiscreteParameter, double>());
        }

        /// <summary>
        /// A base recipe's page: its cutting-style rows, a pot added for the chosen one, its legal help; the recipe page
        /// left takes in no other recipe's detail.
        /// </summary>
        [Fact]
        public async Task ABaseRecipesCuttingStylesPotAndHelp()
        {
            var (start, filter) = await OpenRecipesAsync(_server, StartScreenViewModel.StartScreenCell.BaseRecipes);
            var navigation = SimpleIoc.Default.GetInstance<INavigationService>();
            // Every stored pot is removed first and restored at the end, so the add-pot step
            // starts with none and Assert.Single counts only the new pot.
            var kept = Pots.All().ToList();
            kept.ForEach(Repository.Instance.Pots.DeletePot);
            var chooser = new Chooser();
            var page = await OpenAsync(start, filter, "Basic tomato sauce", chooser);
            var setups = ((CollectionBaseRecipe)page.Collection).CookSetups;
            Assert.Equal(new[] { "Simmered", "Reduced" }, setups.Select(setup => setup.RecipePartEntity.RecipePart));
            Assert.Equal("Duromatic Comfort", chooser.DisplayedValue);

            // the cutting style chosen shows its cookware in the chooser
            var built = Built(page);
            // Selecting the second cutting style rebuilds the page: the title becomes that setup's
            // part, and the chooser shows that setup's cookware.
            page.BaseRecipeViewModel.OnCuttingStyleRowSelected(new Row(), setups[1]);
            await built;
            Assert.Equal(("Reduced", "Duromatic cooker"), (page.RecipeTitle, chooser.DisplayedValue));

            // Setting the chosen row opens the dialog, fetched through Xamarin.Forms'
            // DependencyService, which offers to add a pot for the Reduced style.
            page.BaseRecipeViewModel.ChosenCuttingStyleRow = new Row();
            var dialog = (Dialog)DependencyService.Get<IDialog>();
            Assert.Equal(("Reduced", "Add pot"), (dialog.Title, dialog.ButtonTitle));
            built = Built(page);
            // Pressing the dialog's button adds one pot and rebuilds the page.
            dialog.PressButton();
            await built;
            Assert.Single(Pots.All());
            Pots.All().ToList().ForEach(Repository.Instance.Pots.DeletePot);
            kept.ForEach(Repository.Instance.Pots.AddPot);

            // The info button opens the web page, whose navigation parameter is the help URL.
            page.BaseRecipeViewModel.OnInfoButtonClicked();
            Assert.Equal(ViewModelLocator.WebPageKey, navigation.CurrentPageId);
            Assert.EndsWith("/help/lorritor_app/pages/recipe_details/specification_details/legal_help", (string)navigation.CurrentPage.Parameter);

            // After two steps back no recipe page is left on the stack. Reopening builds a new
            // detail while the page that was left keeps its own, so it took in none of the new
            // page's.
            navigation.NavigateBack();
            navigation.NavigateBack();
            Assert.Empty(start.RecipeViewModelStack);
            var detail = page.RecipeDetail;
            Assert.NotSame(detail, (await OpenAsync(start, filter, "Basic tomato sauce", new Chooser())).RecipeDetail);
            Assert.Same(detail, page.RecipeDetail);
        }

        private class Row : ICuttingStyleRow
        {
            public bool Selected { get; set; }
        }
    }
}
