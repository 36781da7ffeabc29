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
using BrileRia.Storage.Settings;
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

        private async Task<(SettingsViewModel, NavigationService)> Open()
        {
            var data = Path.Combine(Path.GetTempPath(), "brileria-tests", Guid.NewGuid().ToString());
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
            await loader.LoadRecipesAsync(new BaseFilter(), RecipeLoader.DefaultPageSize);
            Assert.NotEmpty(loader.Recipes);
            try
            {
                Assert.Equal("Settings", settings.PageTitle.ToString());
                settings.OnSettingClicked(Repository.Instance.AppLanguage);
                Assert.Equal(new[] { "English", "Deutsch" }, settings.Settings.First(s => s.SettingIndex == "Language").Setting.ContentData.Values.Select(v => v.ToString()));
                settings.OnSettingValueClicked(1);

                Assert.Equal(("de", "Einstellungen"), (Repository.Instance.AppLanguage.Value, settings.PageTitle.ToString()));
                Assert.Equal(PageKeyProvider.Settings, navigation.CurrentPageId);
                Assert.Empty(loader.Recipes);
            }
            finally
            {
                Repository.Instance.AppLanguage.Value = "en";
            }
        }

        [Fact]
        public async Task APotIsAddedAndDeleted()
        {
            var (settings, _) = await Open();
            var dialog = (Dialog)DependencyService.Get<IDialog>();
            var updated = new SemaphoreSlim(0);
            settings.AdapterUpate = () => updated.Release();

            settings.OnSettingClicked(Repository.Instance.Pots);
            settings.OnSettingClicked(settings.Settings.Last());
            Assert.True(await updated.WaitAsync(TimeSpan.FromSeconds(10)));
            var pot = Assert.Single(Pots.All());
            var row = settings.Settings[settings.Settings.Count - 2];
            Assert.Equal(new[] { "Pot 1" }, row.Setting.ContentData.Keys);
            Assert.Single(RepositoryTests.Reload().Pots.NestedSettings);

            // the user chooses the pot in its row and deletes it
            row.Index = 0;
            row.Setting.SubKey = "Pot 1";
            settings.OnSettingClicked(row);
            Assert.Equal(("Pot 1", "Delete this pot?"), (dialog.Title, dialog.Message));
            dialog.PressButton();
            Assert.Empty(Pots.All());
            Assert.Empty(RepositoryTests.Reload().Pots.NestedSettings);
        }

        [Fact]
        public async Task TheVersionOpensTheServerDialogAndTheWelcomePagesRestartUnlessTheyAreOpen()
        {
            var (settings, navigation) = await Open();
            settings.OnVersionClicked();
            Assert.Equal(PageKeyProvider.ServerDialog, navigation.CurrentPageId);
            Assert.Same(SimpleIoc.Default.GetInstance<IRestService>(), SimpleIoc.Default.GetInstance<ServerDialogViewModel>().RestService);
            navigation.NavigateBack();

            int restarts = 0;
            settings.RestartWelcomePages = () =>
            {
                restarts++;
                navigation.NavigateTo(PageKeyProvider.WelcomePage);
            };
            settings.OnRestartWelcomePagesClicked();
            settings.OnRestartWelcomePagesClicked();
            Assert.Equal((1, AppStart.WelcomePagesScreen), (restarts, navigation.CurrentPageId));
        }
    }
}
