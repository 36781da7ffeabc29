/*
 * Opens the settings page after a launch with the welcome pages marked visited and English chosen,
 * then drives the page as its view would. The tests cover switching the language, which retitles
 * the page and clears a recipe loader so that it loads from the first page again. They also cover
 * adding and deleting pots, checked on the page and in storage reloaded from disk, and the version
 * and welcome-page restart entries. Passing the same data folder to Open again restarts the app on
 * what was stored there.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.Platform.Services;
using BrileRia.Platform.Views;
using BrileRia.Services;
using BrileRia.Start;
using BrileRia.Storage;
using BrileRia.ViewModel.MainVM;
using BrileRia.ViewModel.SettingsVM;
using BrileRia.Views.Dialogs;
using GalaSoft.MvvmLight.Ioc;
using RecipeDatabaseClient.Filters;
using Tests.Storage;
using Xamarin.Forms;
using Xunit;

namespace Tests.Settings
{
    public class SettingsTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public SettingsTests(RecipeServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// A null folder means a new, empty one, while an earlier folder restarts the app on its
        /// stored data. The welcome pages are marked visited before the launch, and the app
        /// navigates to settings after it.
        /// </summary>
        private async Task<(SettingsViewModel, NavigationService)> Open(string data = null)
        {
            data ??= RecipeServerFixture.NewDataFolder();
            AppStart.InitData(data);
            Repository.Instance.WelcomePages.Visited = true;
            await AppStart.LaunchAsync(data, _server.BaseUrl.ToString());
            Repository.Instance.AppLanguage.Value = "en";
            var navigation = (NavigationService)SimpleIoc.Default.GetInstance<INavigationService>();
            navigation.NavigateTo(PageKeyProvider.Settings);
            return (SimpleIoc.Default.GetInstance<SettingsViewModel>(), navigation);
        }

        [Fact]
        public async Task ChoosingAnotherLanguageShowsTheTextsInItAndTheRecipesAreLoadedAgain()
        {
            var (settings, navigation) = await Open();
            using var loader = new RecipeLoader();
            var filter = new BaseFilter();
            await loader.LoadRecipesAsync(filter, 2);
            // The first page's IDs are kept to compare with the reload after the language change.
            var firstPage = loader.Recipes.Select(recipe => recipe.Id).ToList();
            Assert.NotEmpty(firstPage);
            try
            {
                Assert.Equal("Settings", settings.PageTitle.ToString());
                Assert.Equal(new[] { "Language", "Altitude" }, settings.Settings.Take(2).Select(setting => setting.SettingIndex));
                settings.OnSettingClicked(Repository.Instance.AppLanguage);
                Assert.Equal(new[] { "English", "Deutsch" }, settings.Settings.First(s => s.SettingIndex == "Language").Setting.ContentData.Values.Select(v => v.ToString()));
                // Index 1 is Deutsch. Picking it sets the language to de, retitles the page and
                // empties the loader, while settings stays the current page.
                settings.OnSettingValueClicked(1);

                Assert.Equal(("de", "Einstellungen"), (Repository.Instance.AppLanguage.Value, settings.PageTitle.ToString()));
                Assert.Equal(PageKeyProvider.Settings, navigation.CurrentPageId);
                Assert.Empty(loader.Recipes);
                // the same filter loads from the first page again
                await loader.LoadRecipesAsync(filter, 2);
                Assert.Equal(firstPage, loader.Recipes.Select(recipe => recipe.Id));
            }
            finally
            {
                // English is restored even when an assertion fails, since the language lives in
                // the shared repository.
                Repository.Instance.AppLanguage.Value = "en";
            }
        }

        [Fact]
        public async Task PotsAreAddedAndDeletedOneRowEachAndShownAfterARestart()
        {
            var data = RecipeServerFixture.NewDataFolder();
            var (settings, navigation) = await Open(data);
            var dialog = (Dialog)DependencyService.Get<IDialog>();
            // Counts adapter updates, and each added pot must release it within 10 seconds.
            var updated = new SemaphoreSlim(0);
            settings.AdapterUpate = () => updated.Release();
            // The rows between the first and the last setting are pot rows. Each row's keys are
            // joined into one string, so a row with one pot gives that pot's name.
            string[] PotRows(SettingsViewModel page) => page.Settings.Skip(1).SkipLast(1).Select(row => string.Join(",", row.Setting.ContentData.Keys)).ToArray();

            settings.OnSettingClicked(Repository.Instance.Pots);
            for (int i = 0; i < 2; i++)
            {
                // The last row is the add entry, and two clicks on it give Pot 1 and Pot 2.
                settings.OnSettingClicked(settings.Settings.Last());
                Assert.True(await updated.WaitAsync(TimeSpan.FromSeconds(10)));
            }
            Assert.Equal(new[] { "Pot 1", "Pot 2" }, PotRows(settings));
            // Reload reads the storage again, so the count shows that the pots were written and
            // not only shown.
            Assert.Equal(2, RepositoryTests.Reload().Pots.NestedSettings.Count);
            var row = settings.Settings[1];

            // the user chooses the pot in its row and deletes it
            row.Index = 0;
            row.Setting.SubKey = "Pot 1";
            settings.OnSettingClicked(row);
            Assert.Equal(("Pot 1", "Delete this pot?"), (dialog.Title, dialog.Message));
            dialog.PressButton();
            Assert.Equal(new[] { "Pot 1" }, PotRows(settings));
            Assert.Single(RepositoryTests.Reload().Pots.NestedSettings);

            (settings, navigation) = await Open(data);
            Repository.Instance.Pots.AddPot(new BrileRia.Storage.Settings.Pot()); // added on a recipe page
            settings.OnSettingClicked(Repository.Instance.Pots);
            Assert.Equal(new[] { "Pot 1", "Pot 2" }, PotRows(settings));
            // Navigating to settings again shows the top-level list, which starts with Language.
            navigation.NavigateTo(PageKeyProvider.Settings);
            Assert.Equal("Language", settings.Settings[0].SettingIndex);
        }

        [Fact]
        public async Task TheVersionOpensTheServerDialogAndTheWelcomePagesRestartUnlessTheyAreOpen()
        {
            var data = RecipeServerFixture.NewDataFolder();
            var (settings, navigation) = await Open(data);
            settings.OnVersionClicked();
            Assert.Equal(PageKeyProvider.ServerDialog, navigation.CurrentPageId);
            // The server dialog uses the same REST service instance that the container holds.
            Assert.Same(SimpleIoc.Default.GetInstance<IRestService>(), SimpleIoc.Default.GetInstance<ServerDialogViewModel>().RestService);
            navigation.NavigateBack();

            // the start's restart: the welcome pages are marked not visited and opened, once
            settings.OnRestartWelcomePagesClicked();
            // The second call adds no second welcome page, and the later launch finds the welcome
            // pages stored as not visited.
            settings.OnRestartWelcomePagesClicked();
            Assert.Equal((1, AppStart.WelcomePagesScreen), (navigation.Pages.Count(page => page.PageKey == PageKeyProvider.WelcomePage), navigation.CurrentPageId));
            Assert.Equal(AppStart.WelcomePagesScreen, (await AppStart.LaunchAsync(data, _server.BaseUrl.ToString())).Name);
        }
    }
}
