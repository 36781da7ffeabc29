/*
 * Tests the cooktop view models against the recipe server fixture, with each test starting the
 * app's data in a fresh folder. Repository is one for all tests, so the Stove, StoveZones and
 * StoveLevels settings are saved in the constructor and put back in Dispose. CooktopView stands in
 * for the drawing and raises ZoneClicked to act as a tap on a zone. ZoneDialog records which
 * zone's dialog is open. Where a view model's work runs through the main-thread dispatcher, a test
 * calls RunOnMainThread with an empty action before asserting on navigation.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.Core.Cooktop;
using BrileRia.Platform.Services;
using BrileRia.Services;
using BrileRia.Start;
using BrileRia.Storage;
using BrileRia.ViewModel;
using BrileRia.ViewModel.CookAssistantVM;
using BrileRia.ViewModel.CooktopManagerVM;
using BrileRia.Views.Dialogs;
using GalaSoft.MvvmLight.Ioc;
using Tests.RecipePage;
using Xunit;
using static BrileRia.Core.Cooktop.Zone;

namespace Tests.Cooktop
{
    /// <summary>
    /// The cooktop manager: the cooktop of the Stove setting, its zones, the assistants on them.
    /// </summary>
    public class CooktopManagerTests : IClassFixture<RecipeServerFixture>, IDisposable
    {
        private readonly RecipeServerFixture _server;
        /// <summary>
        /// Holds the Stove, StoveZones and StoveLevels values in that order, and Dispose writes
        /// them back by the same index.
        /// </summary>
        private readonly string[] _stove;

        public CooktopManagerTests(RecipeServerFixture server)
        {
            _server = server;
            // The data has to be initialised before Repository.Instance is read on the next line.
            AppStart.InitData(RecipeServerFixture.NewDataFolder());
            _stove = new[] { Repository.Instance.Stove.Value, Repository.Instance.StoveZones.Value, Repository.Instance.StoveLevels.Value };
        }

        /// <summary>
        /// The repository is one for all tests: the stove settings go back to what they were.
        /// </summary>
        public void Dispose()
        {
            Repository.Instance.Stove.Value = _stove[0];
            Repository.Instance.StoveZones.Value = _stove[1];
            Repository.Instance.StoveLevels.Value = _stove[2];
        }

        /// <summary>
        /// The drawing of the cooktop: a test clicks its zones.
        /// </summary>
        internal class CooktopView : IPresenter
        {
            /// <summary>
            /// Each test sets this to the repository's current cooktop, so the view models see the
            /// zones the test changes.
            /// </summary>
            public BaseCooktop Cooktop { get; set; }

            public event EventHandler<Zone> ZoneClicked;

            /// <summary>
            /// Raises the event only when a view model has subscribed, which happens in
            /// OnCooktopDrawingViewLoaded.
            /// </summary>
            public void Click(Zone zone) => ZoneClicked?.Invoke(this, zone);
        }

        /// <summary>
        /// The dialog of a zone: shown for one zone, hidden when that zone is free again.
        /// </summary>
        private class ZoneDialog : ICooktopDialog
        {
            /// <summary>
            /// Null means no dialog is open. The tests set this field themselves to open one.
            /// </summary>
            public Zone Shown;

            public void ViewUpdate(object sender, EventArgs e)
            {
                // Only an update from the open zone that is now FreeToUse closes it. Updates from
                // other zones leave it open.
                if (sender == Shown && Shown.State == ZoneState.FreeToUse)
                    Shown = null;
            }

            public void HideDialog(Zone zone)
            {
                // A hide request for any other zone is ignored.
                if (zone == Shown)
                    Shown = null;
            }
        }

        /// <summary>
        /// Launches the app with a fresh data folder, pointed at the fixture's server.
        /// </summary>
        private Task Launch() => AppStart.LaunchAsync(RecipeServerFixture.NewDataFolder(), _server.BaseUrl.ToString());

        [Fact]
        public async Task TheManagerShowsTheHobModelsZonesWithTheAssistantPlacedOnOneAndAClickOnItOpensTheAssistant()
        {
            // the assistant started from its recipe page, as the user starts it
            var (start, filter) = await RecipePageTests.OpenRecipesAsync(_server);
            var page = await RecipePageTests.OpenAsync(start, filter, "Vegetable soup", new RecipePageTests.Chooser());
            // The stove model is set before the assistant starts, so the cooktop read below is
            // this model's.
            Repository.Instance.Stove.Value = "CTI4T64";
            var navigation = (NavigationService)SimpleIoc.Default.GetInstance<INavigationService>();
            // Single throws unless exactly one section of the recipe has a cook scenario.
            page.BaseRecipeViewModel.Scenario = page.Collection.Categories.SelectMany(category => category.Sections).Single(section => section.HasCookScenario).CookScenario;
            page.BaseRecipeViewModel.OnStartCookAssistantClicked();
            // The assistant is taken from the parameter of the page the navigation moved to.
            var assistant = ((CookAssistantViewModel)navigation.CurrentPage.Parameter).Assistant;

            var selectorView = new CooktopView { Cooktop = Repository.Instance.Stove.Cooktop };
            // Binding the selector to the view and the assistant is what makes a click place the
            // assistant on a zone.
            SimpleIoc.Default.GetInstance<CooktopSelectorViewModel>().OnCooktopDrawingViewLoaded(selectorView, assistant);
            // Index 2 is the zone numbered 3, going by the numbering asserted further down.
            var zone = selectorView.Cooktop.Zones[2];
            Assert.Equal(ZoneLedState.Off, zone.LedState);
            selectorView.Click(zone);
            Assert.Same(zone, assistant.SelectedZone);
            Assert.Same(assistant, zone.Assistant);
            // Placing the assistant moves the zone's LED from Off to Blinking.
            Assert.Equal(ZoneLedState.Blinking, zone.LedState);

            var managerView = new CooktopView { Cooktop = Repository.Instance.Stove.Cooktop };
            var manager = SimpleIoc.Default.GetInstance<CooktopManagerViewModel>();
            manager.OnCooktopDrawingViewLoaded(managerView);
            Assert.Equal(new[] { 1, 2, 3, 4 }, manager.Cooktop.Zones.Select(z => z.ZoneNumber));
            Assert.Same(assistant, manager.Cooktop.Zones[2].Assistant);

            // the manager opens the zone's assistant on the main thread
            var dispatcher = SimpleIoc.Default.GetInstance<IMainThreadDispatcherService>();
            var before = navigation.Pages.Count;
            // Zone 1 has no assistant, so clicking it opens no page.
            managerView.Click(manager.Cooktop.Zones[0]);
            dispatcher.RunOnMainThread(() => { });
            Assert.Equal(before, navigation.Pages.Count);
            managerView.Click(zone);
            dispatcher.RunOnMainThread(() => { });
            Assert.Equal(ViewModelLocator.CookAssistantPageKey, navigation.CurrentPage.PageKey);
            Assert.Same(assistant, Assert.IsType<CookAssistantViewModel>(navigation.CurrentPage.Parameter).Assistant);
            // Cleanup and Stop end the manager and the assistant, so neither carries over into
            // another test.
            manager.Cleanup();
            assistant.Stop();
        }

        [Fact]
        public async Task TheStartScreensCooktopButtonOpensTheManagerOnce()
        {
            await Launch();
            var navigation = SimpleIoc.Default.GetInstance<INavigationService>();
            var dispatcher = SimpleIoc.Default.GetInstance<IMainThreadDispatcherService>();
            var start = ViewModelLocator.Instance.StartScreen;

            // The button is clicked twice, yet the asserts below expect one manager page and one
            // view model instance.
            dispatcher.RunOnMainThread(start.OnCooktopManagerButtonClicked);
            dispatcher.RunOnMainThread(start.OnCooktopManagerButtonClicked);
            dispatcher.RunOnMainThread(() => { });

            Assert.Equal(ViewModelLocator.CooktopManagerPageKey, navigation.CurrentPageId);
            Assert.Single(navigation.Pages, page => page.PageKey == ViewModelLocator.CooktopManagerPageKey);
            Assert.Single(SimpleIoc.Default.GetAllCreatedInstances<CooktopManagerViewModel>());
        }

        [Fact]
        public async Task AManualStoveHasTheZonesAndLevelsOfTheSettings()
        {
            await Launch();
            // With "Manual" the cooktop is a DynamicCooktop built from the zone and level
            // settings.
            Repository.Instance.Stove.Value = "Manual";
            Repository.Instance.StoveZones.Value = "3";
            Repository.Instance.StoveLevels.Value = "9";

            var cooktop = Assert.IsType<DynamicCooktop>(Repository.Instance.Stove.Cooktop);
            Assert.Equal(new[] { 1, 2, 3 }, cooktop.Zones.Select(zone => zone.ZoneNumber));
            Assert.All(cooktop.Zones, zone => Assert.Equal(9, zone.Levels));

            // Reading Cooktop again after the change gives 5 zones.
            Repository.Instance.StoveZones.Value = "5";
            Assert.Equal(5, Repository.Instance.Stove.Cooktop.Zones.Count);
            // A model name selects its own cooktop type.
            Repository.Instance.Stove.Value = "CTI6T95";
            Assert.Equal(5, Assert.IsType<BrileRia.Core.Cooktop.JalsaRa.CTI6T95>(Repository.Instance.Stove.Cooktop).Zones.Count);
        }

        [Fact]
        public async Task TheDialogOfAZoneIsHiddenWhenTheZoneIsFreeAgainOrClicked()
        {
            await Launch();
            var view = new CooktopView { Cooktop = Repository.Instance.Stove.Cooktop };
            var dialog = new ZoneDialog();
            var dialogViewModel = SimpleIoc.Default.GetInstance<CooktopDialogViewModel>();
            // Binding the view and the dialog lets zone state changes and clicks reach ZoneDialog.
            dialogViewModel.OnCooktopDrawingViewLoaded(view, dialog);
            var zone = view.Cooktop.Zones[1];

            zone.State = ZoneState.Cooking;
            dialog.Shown = zone;
            // A change on another zone leaves the open dialog as it is.
            view.Cooktop.Zones[0].State = ZoneState.Cooking;
            Assert.Same(zone, dialog.Shown);
            zone.State = ZoneState.FreeToUse;
            Assert.Null(dialog.Shown);

            dialog.Shown = zone;
            // A click on the open zone closes its dialog.
            view.Click(zone);
            Assert.Null(dialog.Shown);
            dialogViewModel.Cleanup();
        }
    }
}
