/*
 * Runs the start screen's view models end to end against the local recipe server, with the test
 * calling the handlers a view would call and awaiting the loader's events. OpenMainAsync launches
 * into a fresh data folder with the welcome pages marked visited, so the launch lands on main. It
 * then builds the locator, shrinks the page size and waits for the filter tree, as the view does
 * before showing the list. Loaded turns the loader's RecipesLoading event into a task, so a test
 * subscribes before it triggers the load it waits for. Repository.Instance, SimpleIoc.Default and
 * the DependencyService dialog are shared by the whole process, so tests that change favourites or
 * open the dialog undo this in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using BrileRia;
using BrileRia.Services;
using BrileRia.Start;
using BrileRia.Storage;
using BrileRia.ViewModel;
using BrileRia.Platform.Views;
using BrileRia.ViewModel.MainVM;
using BrileRia.Views.Dialogs;
using BrileRia.Views.Components;
using GalaSoft.MvvmLight.Ioc;
using RecipeDatabaseClient.Filters;
using Xamarin.Forms;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// The start screen after main opened (browse, search and filter, favourites), through the start's
    /// registration against the recipe server stand-in; the test plays the view.
    /// </summary>
    public class StartScreenTests : IClassFixture<RecipeServerFixture>
    {
        /// <summary>
        /// xUnit creates one RecipeServerFixture for the class and passes the same instance to
        /// every test, so all tests here talk to one server.
        /// </summary>
        private readonly RecipeServerFixture _server;

        public StartScreenTests(RecipeServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Plays the view's difficulty and duration bars. Value starts at -1, and SelectedAction is
        /// left for the filter view model to assign; the tests invoke it to play a tap on a bar
        /// level.
        /// </summary>
        private class ImageBar : IImageBar
        {
            public int Value { get; set; } = -1;
            public Action<int> SelectedAction { get; set; }
        }

        /// <summary>
        /// Launches to main and loads the start screen's filter tree as its view does.
        /// </summary>
        internal static async Task<(StartScreenViewModel Start, RecipeFilterViewModel Filter)> OpenMainAsync(RecipeServerFixture server, IImageBar difficulty = null, IImageBar duration = null)
        {
            var data = RecipeServerFixture.NewDataFolder();
            AppStart.InitData(data);
            // Set before LaunchAsync so the launch opens the main screen instead of the welcome
            // pages, which the assertion below checks.
            Repository.Instance.WelcomePages.Visited = true;
            Assert.Equal(AppStart.MainScreen, (await AppStart.LaunchAsync(data, server.BaseUrl.ToString())).Name);

            var locator = new ViewModelLocator();
            var filter = locator.RecipeFilter;
            // Four recipes a page; individual tests may change this before their first load.
            filter.RecipesPageSize = 4;
            // RunContinuationsAsynchronously keeps the awaiting test from resuming inline on
            // whatever thread the filter raises its callback on.
            var treeLoaded = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            // Registered before OnFilterLoaded, which starts the tree load, so a quick completion
            // cannot be missed.
            filter.SetTreeUpdateAction(() => treeLoaded.TrySetResult());
            // Callers that never tap a bar get fresh unobserved bars.
            filter.OnFilterLoaded(difficulty ?? new ImageBar(), duration ?? new ImageBar());
            await treeLoaded.Task;
            return (locator.StartScreen, filter);
        }

        /// <summary>
        /// Completes when the loader has loaded its next page.
        /// </summary>
        internal static Task Loaded(RecipeLoader loader)
        {
            // The event fires with true when a load starts and false when it ends. The handler
            // ignores true and removes itself on the first false, so each task covers exactly one
            // load. Call this before triggering the load, or an early end event is lost.
            var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            EventHandler<bool> handler = null;
            handler = (sender, loading) =>
            {
                if (loading)
                    return;
                loader.RecipesLoading -= handler;
                done.TrySetResult();
            };
            loader.RecipesLoading += handler;
            return done.Task;
        }

        /// <summary>
        /// Searches only the root's direct children. Single throws if no child, or more than one
        /// child, has that title.
        /// </summary>
        private static FilterTreeNode Node(RecipeFilterViewModel filter, string title) =>
            filter.FilterTreeRootNode.Children.Single(node => node.Title == title);

        [Fact]
        public async Task BrowseTwoPagesAndOpenARecipe()
        {
            var (start, filter) = await OpenMainAsync(_server);
            var navigation = SimpleIoc.Default.GetInstance<INavigationService>();
            // With two recipes a page, the six recipes of the list take three pages.
            filter.RecipesPageSize = 2;
            int loading = 0;
            // Adds one when a load starts and subtracts one when it ends. Interlocked is used
            // because loads may report from other threads, and zero means every started load has
            // ended.
            filter.RecipeLoader.RecipesLoading += (sender, started) => Interlocked.Add(ref loading, started ? 1 : -1);

            // the click's own list update asks for the next page when the first came back before it ran:
            // the scroll starts when the click's loads have ended (two pages of three at most)
            start.OnStartCellClicked(StartScreenViewModel.StartScreenCell.Recipes);
            SimpleIoc.Default.GetInstance<IMainThreadDispatcherService>().RunOnMainThread(() => { });
            Assert.True(SpinWait.SpinUntil(() => loading == 0, TimeSpan.FromSeconds(10)));
            // After the click's loads, at least one page must remain so the scroll loop below has
            // work.
            Assert.NotNull(filter.RecipeLoader.CurrentPage.Next);
            // Each OnCollectionLoaded plays the view reaching the end of the list and asks for the
            // next page. The task is taken first so that page's end event is caught, and the loop
            // ends once the loader reports no next page.
            do
            {
                var loaded = Loaded(filter.RecipeLoader);
                start.OnCollectionLoaded();
                await loaded;
            }
            while (filter.RecipeLoader.CurrentPage.Next != null);
            // Six distinct ids and a count of six mean no page was loaded twice or skipped.
            Assert.Equal(6, filter.AllRecipes.Select(recipe => recipe.Id).Distinct().Count());
            Assert.Equal(6, filter.AllRecipes.Count);
            Assert.DoesNotContain(filter.AllRecipes, recipe => recipe.BaseRecipe);

            var opened = new TaskCompletionSource<NavigationEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Subscribed before the click, because navigation may complete before OnRecipeClicked
            // returns.
            navigation.NavigateToEvent += (sender, args) => opened.TrySetResult(args);
            start.OnRecipeClicked(4);
            var page = (await opened.Task).UpcomingPage;
            Assert.Equal(ViewModelLocator.RecipePageKey, page.PageKey);
            // The page gets the very recipe object at index 4 of the list, not a copy looked up by
            // id.
            Assert.Same(filter.AllRecipes[4], page.Parameter);

            // the recipe's image, loaded through the client's cache, is the page's dish image
            BrileRia.ViewModel.RecipeVM.RecipeViewModel recipePage = null;
            // The recipe page stack is read on the main thread. Its last entry is the page pushed
            // by the click.
            SimpleIoc.Default.GetInstance<IMainThreadDispatcherService>().RunOnMainThread(() => recipePage = start.RecipeViewModelStack.Last());
            var image = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            // Subscribe first, then check, so an image set between the check and the subscription
            // still completes the task.
            recipePage.PropertyChanged += (sender, args) => { if (recipePage.DishImage != null) image.TrySetResult(); };
            if (recipePage.DishImage == null)
                await image.Task;
            using var dish = new MemoryStream();
            // The image bytes must match a direct download of the recipe's big image URL.
            await (await ((Xamarin.Forms.StreamImageSource)recipePage.DishImage).Stream(CancellationToken.None)).CopyToAsync(dish);
            using var http = new HttpClient();
            Assert.Equal(await http.GetByteArrayAsync(filter.AllRecipes[4].ImageBig.Url), dish.ToArray());
        }

        [Fact]
        public async Task ARecipeGoneFromTheServerShowsTheConnectionDialogWhoseRetryTriesAgain()
        {
            var (start, filter) = await OpenMainAsync(_server);
            // Waits for the first page so AllRecipes has entries before the click.
            var loaded = Loaded(filter.RecipeLoader);
            start.OnStartCellClicked(StartScreenViewModel.StartScreenCell.Recipes);
            await loaded;
            // The SemaphoreSlim counts every Shown event, so the second wait sees the dialog shown
            // again after Retry rather than the first showing.
            var dialog = (Dialog)DependencyService.Get<IDialog>();
            var shown = new SemaphoreSlim(0);
            EventHandler onShown = (sender, args) => shown.Release();
            dialog.Shown += onShown;
            try
            {
                // Points the first recipe at a path the server is not expected to serve, so
                // opening it fails.
                filter.AllRecipes[0].Url = new Uri(_server.BaseUrl, "recipe/gone/");
                start.OnRecipeClicked(0);
                Assert.True(await shown.WaitAsync(TimeSpan.FromSeconds(10)));
                Assert.Equal(("No internet connection.", "Retry"), (dialog.Message, dialog.ButtonTitle));
                // Retry makes the app try the recipe again; the request fails again and the dialog
                // is shown a second time.
                dialog.PressButton();
                Assert.True(await shown.WaitAsync(TimeSpan.FromSeconds(10)));
            }
            finally
            {
                dialog.Shown -= onShown;
                // Closes the shared dialog with its secondary button so later tests do not find it
                // open.
                dialog.PressSecondaryButton();
            }
        }

        [Fact]
        public async Task SearchTextAndTagNarrowTheList()
        {
            // The bars are kept so the test can tap difficulty and duration later.
            var (difficulty, duration) = (new ImageBar(), new ImageBar());
            var (start, filter) = await OpenMainAsync(_server, difficulty, duration);

            // With the Soup tag checked, the text change below searches within that tag.
            Node(filter, "Soup").Checked = true;
            var loaded = Loaded(filter.RecipeLoader);
            filter.OnSearchTextChanged("vegetable");
            await loaded;

            Assert.Equal(new[] { "Vegetable soup" }, filter.AllRecipes.Select(recipe => recipe.Label));
            Assert.Equal("Soup", filter.FilterTitle);

            // with no tag checked the search text, difficulty and duration (the bars tapped) filter alone
            Node(filter, "Soup").Checked = false;
            loaded = Loaded(filter.RecipeLoader);
            // With no tag checked, "o" alone gives six matches.
            filter.OnSearchTextChanged("o");
            await loaded;
            Assert.Equal(6, filter.RecipeLoader.CurrentPage.Count);
            loaded = Loaded(filter.RecipeLoader);
            // Level 1 of difficulty, applied on top of the search text, leaves two recipes.
            difficulty.SelectedAction(1);
            await loaded;
            Assert.Equal(new[] { "Beef stew", "Boiled potatoes" }, filter.AllRecipes.Select(recipe => recipe.Label));
            loaded = Loaded(filter.RecipeLoader);
            // Clearing the text keeps the difficulty filter, so the same two recipes remain.
            filter.OnSearchTextChanged("");
            await loaded;
            Assert.Equal(new[] { "Beef stew", "Boiled potatoes" }, filter.AllRecipes.Select(recipe => recipe.Label));
            loaded = Loaded(filter.RecipeLoader);
            duration.SelectedAction(1);
            await loaded;
            Assert.Equal(new[] { "Boiled potatoes" }, filter.AllRecipes.Select(recipe => recipe.Label));
        }

        [Fact]
        public async Task FavouriteIsKeptListedAndRefusedPastTheMaximum()
        {
            var (start, filter) = await OpenMainAsync(_server);
            var loaded = Loaded(filter.RecipeLoader);
            start.OnStartCellClicked(StartScreenViewModel.StartScreenCell.Recipes);
            await loaded;
            var favourite = filter.AllRecipes[0];
            try
            {
                // The first click on a recipe's favourite reports true: it is marked.
                Assert.True(await FavoriteClicked(start, 0));

                // The Repository's private data folder is read by reflection. Its parent is the
                // root that Repository.Init was given.
                var root = (string)typeof(Repository).GetField("_pathRootDataDirectory", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(Repository.Instance);
                // A Repository from a fresh load of the assembly reads the folder from disk, as a
                // new start would, proving the favourite was saved. It is handled as dynamic
                // because its type comes from another load context and cannot be cast to
                // Repository.
                dynamic reloaded = NewRepository(Path.GetDirectoryName(root));
                Assert.Contains(favourite.Id.ToString(), ((System.Collections.IEnumerable)reloaded.RecipeFavorites).Cast<dynamic>().Select(f => (string)f.RecipeID));

                // Fills the favourites up to the maximum with ids the server has no recipe for.
                for (int i = Repository.Instance.RecipeFavorites.Count; i < SharedConsts.Misc.MaximumNumberOfFavorites; i++)
                    Repository.Instance.MarkRecipeAsFavorite("removed-recipe-" + i);
                // At the maximum, a further click reports false and the recipe is not marked.
                Assert.False(await FavoriteClicked(start, 1));

                // The first toggle lists favourites only: just the real favourite appears, and the
                // ids with no recipe on the server are not listed.
                filter.OnFavoriteToggle();
                Assert.Equal(new[] { favourite.Id }, filter.AllRecipes.Select(recipe => recipe.Id));
                // toggled again, the recipes are listed again
                filter.OnFavoriteToggle();
                Assert.Contains(filter.AllRecipes, recipe => recipe.Id != favourite.Id);
                // The third toggle returns to the favourites view for the check below.
                filter.OnFavoriteToggle();

                // the favourites view with only removed recipes left shows the "none found" dialog
                Repository.Instance.UnmarkRecipeAsFavorite(favourite.Id.ToString());
                // With only ids that have no recipe left as favourites, clearing the filter
                // reloads the favourites view and shows the "none found" message.
                filter.OnFilterClearClicked();
                Assert.Equal("No favourite recipe found.", ((Dialog)DependencyService.Get<IDialog>()).Message);
            }
            finally
            {
                // ToList copies the ids first, because unmarking changes the collection being
                // enumerated.
                foreach (var id in Repository.Instance.RecipeFavorites.Select(f => f.RecipeID).ToList())
                    Repository.Instance.UnmarkRecipeAsFavorite(id);
            }
        }

        [Fact]
        public async Task TheDebouncerSendsOnlyTheLastText()
        {
            var (start, filter) = await OpenMainAsync(_server);
            Node(filter, "Soup").Checked = true;
            int loads = 0;
            // Counts starts only, so any extra request sent for an earlier text would raise the
            // count.
            filter.RecipeLoader.RecipesLoading += (sender, loading) => loads += loading ? 1 : 0;

            var loaded = Loaded(filter.RecipeLoader);
            // Two changes in quick succession: only the last text should reach the server, giving
            // a single load.
            filter.OnSearchTextChanged("x");
            filter.OnSearchTextChanged("tomato");
            await loaded;

            Assert.Equal(1, loads);
            Assert.Equal("tomato", filter.CurrentSearchText);
            Assert.Equal(new[] { "Basic tomato sauce" }, filter.AllRecipes.Select(recipe => recipe.Label));
        }

        [Fact]
        public async Task ClearingTheFilterRestoresTheFullList()
        {
            var (start, filter) = await OpenMainAsync(_server);
            Node(filter, "Rice").Checked = true;
            var loaded = Loaded(filter.RecipeLoader);
            // FilterRecipes applies the checked tags directly, without a search text change.
            filter.FilterRecipes();
            await loaded;
            Assert.Equal(new[] { "Basmati rice" }, filter.AllRecipes.Select(recipe => recipe.Label));

            loaded = Loaded(filter.RecipeLoader);
            filter.OnFilterClearClicked();
            await loaded;

            Assert.False(filter.FilterTreeRootNode.IsFilterActive);
            // Clearing unchecks every tag, and the page count returns to the unfiltered figure of
            // seven.
            Assert.Equal(7, filter.RecipeLoader.CurrentPage.Count);
        }

        /// <summary>
        /// Turns the favourite click's callback into a task that completes with whether the recipe
        /// was marked.
        /// </summary>
        private static Task<bool> FavoriteClicked(StartScreenViewModel start, int index)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            start.OnRecipeFavoriteClicked(index, marked => done.TrySetResult(marked));
            return done.Task;
        }

        /// <summary>
        /// The Repository a new process starts with on the folder.
        /// </summary>
        private static object NewRepository(string root)
        {
            // A collectible load context with no name loads the app assembly afresh, so its
            // Repository statics are new and Init reads the folder instead of keeping the
            // process's existing instance. Init is invoked with the root and null, and Instance is
            // returned as an object of that other context.
            var context = new AssemblyLoadContext(null, isCollectible: true);
            var type = context.LoadFromAssemblyPath(typeof(Repository).Assembly.Location).GetType(typeof(Repository).FullName);
            type.GetMethod(nameof(Repository.Init)).Invoke(null, new object[] { root, null });
            return type.GetProperty(nameof(Repository.Instance)).GetValue(null);
        }
    }
}
