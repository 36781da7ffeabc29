using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Communication.DuromaticComfort;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Model;
using BrileRia.Platform.Hob;
using BrileRia.Platform.Thermometer;
using BrileRia.Platform.Views;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.ViewModel;
using BrileRia.ViewModel.CookAssistantVM;
using BrileRia.ViewModel.CooktopManagerVM;
using BrileRia.ViewModel.RecipeVM;
using BrileRia.Views.Dialogs;
using ComfortControl.Facade;
using GalaSoft.MvvmLight.Ioc;
using HobController.Communication;
using Tests.Assistants;
using Tests.Cook;
using Tests.Cooktop;
using Tests.RecipePage;
using Tests.Start;
using Xamarin.Forms;
using Xunit;
using static BrileRia.Core.Cooktop.Zone;

namespace Tests.CookAssistant
{
    /// <summary>
    /// The cook controller assistant over the hob, started from the recipe page as the user starts it:
    /// the guided recipe cooked with the lid's temperatures on the zone the user chooses in the zone chooser the app
    /// opens; the cook process's clock is moved by the test.
    /// </summary>
    public class CookControllerAssistantTests : IClassFixture<RecipeServerFixture>, IDisposable
    {
        private readonly RecipeServerFixture _server;
        /// <summary>
        /// Registered as the TimeProvider in OpenPage. Dispose puts TimeProvider.System back.
        /// </summary>
        private readonly TestClock _clock = new TestClock();
        private readonly List<Assistant> _assistants = new List<Assistant>();
        private List<EgoHobDevice> _paired;
        private string _stove;
        private SimulatedHobService _hob;
        private DuromaticComfortService _lid;
        private IDuromaticComfortService _appLid;
        private bool _addedPrefix;

        public CookControllerAssistantTests(RecipeServerFixture server)
        {
            _server = server;
        }

        public void Dispose()
        {
            // The assistants are closed first, so they let go of the hob before its pots and
            // levels are reset.
            _assistants.ForEach(assistant => assistant.OnBeforeClose(() => { }));
            if (_hob != null)
            {
                Repository.Instance.EgoHobDevices.Clear();
                // These are the paired devices saved by the first OpenPage.
                _paired.ForEach(Repository.Instance.EgoHobDevices.Add);
                Repository.Instance.Stove.Value = _stove;
                _hob.PlacePot(1, false);
                _hob.PlacePot(2, false);
                _hob.Zones[1].LevelValue = _hob.Zones[2].LevelValue = 0;
                _lid.Dispose();
                DependencyService.Register(_appLid);
            }
            DependencyService.Register<TimeProvider>(TimeProvider.System);
            if (_addedPrefix)
            {
                // The prefix is removed only when this test added it; a prefix present before
                // stays.
                HobManager.DeviceNamePrefixes.Remove("EgoHob");
            }
        }

        private static INavigationService Navigation => SimpleIoc.Default.GetInstance<INavigationService>();

        /// <summary>
        /// The guided recipe's page, opened from the start screen; the hob paired or not, the recipe's pot (a Durotherm
        /// Hotpan with its lid, cold) on the hob's zone 1.
        /// </summary>
        private async Task<RecipeViewModel> OpenPage(bool paired)
        {
            var (start, filter) = await RecipePageTests.OpenRecipesAsync(_server);
            // Further pages of the collection are loaded until the recipe appears. The Loaded task
            // is taken before OnCollectionLoaded, so its event cannot be missed.
            while (!filter.AllRecipes.Any(recipe => recipe.Label == "Steamed broccoli"))
            {
                var loaded = StartScreenTests.Loaded(filter.RecipeLoader);
                start.OnCollectionLoaded();
                await loaded;
            }
            var page = await RecipePageTests.OpenAsync(start, filter, "Steamed broccoli", new RecipePageTests.Chooser());
            ChooseCookSetup(page);

            // The clock is registered before Cook, so the cook process made there runs on the
            // test's clock.
            DependencyService.Register<TimeProvider>(_clock);
            _hob = (SimulatedHobService)DependencyService.Get<IHobService>();
            _appLid = DependencyService.Get<IDuromaticComfortService>();
            _lid = new DuromaticComfortService(_hob) { Name = "Prod_V3_KR_HOTPAN_0042", IntervalMs = 10, HeatCapacityJoulesPerKelvin = 20, LossWattsPerKelvin = 0.5 };
            DependencyService.Register<IDuromaticComfortService>(_lid);
            // This flag tells Dispose whether the prefix is its to remove.
            _addedPrefix = !HobManager.DeviceNamePrefixes.Contains("EgoHob");
            if (_addedPrefix)
            {
                HobManager.DeviceNamePrefixes.Add("EgoHob");
            }
            // ??= keeps what the first call saved, so a second OpenPage in one test does not save
            // this test's own settings as the ones to restore.
            _paired ??= Repository.Instance.EgoHobDevices.ToList();
            _stove ??= Repository.Instance.Stove.Value;
            // Cleared so that only the simulated hob is paired when paired is true, and none
            // otherwise.
            Repository.Instance.EgoHobDevices.Clear();
            if (paired)
            {
                // as the welcome pages' cooktop set-up stores it
                Repository.Instance.Stove.Value = _hob.ModelNumber;
                Repository.Instance.RegisterEgoHobDevice(new EgoHobDevice { PeripheralName = _hob.Name, PeripheralIdentifier = _hob.Identifier, ModelNumber = _hob.ModelNumber, SerialNumber = _hob.SerialNumber });
            }
            _hob.PlacePot(1);
            return page;
        }

        /// <summary>
        /// The page's "cook now": the assistant on the cook-assistant page.
        /// </summary>
        private CookControllerAssistant Cook(RecipeViewModel page)
        {
            page.BaseRecipeViewModel.OnStartCookAssistantClicked();
            var assistant = Assert.IsType<CookControllerAssistant>(Assert.IsType<CookAssistantViewModel>(Navigation.CurrentPage.Parameter).Assistant);
            // Kept so that Dispose closes it.
            _assistants.Add(assistant);
            return assistant;
        }

        /// <summary>
        /// Plays the zone chooser's view: the app opens it for the assistant once the hob is connected, the user clicks the zone.
        /// </summary>
        private static async Task Choose(Assistant assistant, int zone)
        {
            // The chooser opens only once the hob is connected, so this waits until it is the
            // current page for this very assistant.
            await TimerAssistantTests.Until(() => Navigation.CurrentPageId == ViewModelLocator.CooktopSelectorPageKey && Navigation.CurrentPage.Parameter == assistant);
            var view = new CooktopManagerTests.CooktopView { Cooktop = Repository.Instance.Stove.Cooktop };
            SimpleIoc.Default.GetInstance<CooktopSelectorViewModel>().OnCooktopDrawingViewLoaded(view, assistant);
            view.Click(view.Cooktop.Zones[zone]);
        }

        /// <summary>
        /// Reads the private field by name, so renaming _cookProcess breaks this.
        /// </summary>
        private static CachingCookProcess Process(CookControllerAssistant assistant) =>
            (CachingCookProcess)typeof(CookControllerAssistant).GetField("_cookProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(assistant);

        /// <summary>
        /// True when the hob's report of the zone's level reached the controller and matched the level it asked for.
        /// </summary>
        private static bool LevelConfirmed(CachingCookProcess process) =>
            ((ComfortControl.Comfort)typeof(CookProcess).GetField("_controller", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(process)).Core.cState.levelRequestConfirmed;

        /// <summary>
        /// Moves the cook process's clock a second at a time while the lid sends, until done.
        /// </summary>
        private async Task Run(Func<bool> done, int seconds)
        {
            // At most `seconds` steps of one simulated second each. The real 10 ms delay gives
            // work started by the fired timers its turn before done is checked again.
            for (var s = 0; s < seconds && !done(); s++)
            {
                _clock.Advance(TimeSpan.FromSeconds(1));
                await Task.Delay(10);
            }
            // done is checked once more, so a condition met on the last step still passes.
            Assert.True(done());
        }

        [Fact]
        public async Task GuidedRecipeFromItsPageCooksOnTheZoneChosenAtTheControllersShareOfItsPower()
        {
            var page = await OpenPage(paired: true);
            var assistant = Cook(page);
            await Choose(assistant, 1);
            var process = Process(assistant);
            var levels = Repository.Instance.StoveParameters.PowerLevels;
            var manager = SimpleIoc.Default.GetInstance<CooktopManagerViewModel>();
            manager.OnCooktopDrawingViewLoaded(new CooktopManagerTests.CooktopView { Cooktop = Repository.Instance.Stove.Cooktop });
            var zone = manager.Cooktop.Zones[1];
            var hobLevels = new List<int>();
            var shares = new List<(int Controller, int Hob)>();
            var zoneStates = new List<ZoneState>();
            var steps = new List<CookInstruction.CookState>();
            var confirmed = false;

            await Run(() =>
            {
                hobLevels.Add(_hob.Zones[1].LevelValue);
                // A null power level is recorded as 0.
                shares.Add((process.CurrentPowerLevel ?? 0, _hob.Zones[1].LevelValue));
                zoneStates.Add(zone.State);
                // |= latches: once the level is confirmed at a nonzero value, it stays true after
                // the hob is turned off.
                confirmed |= LevelConfirmed(process) && _hob.Zones[1].LevelValue > 0;
                steps.Add(assistant.CurrentInstruction?.State ?? CookInstruction.CookState.Running);
                return assistant.CurrentInstruction?.State == CookInstruction.CookState.End;
            }, 1800);

            // heating up, then cooking, to the end; full power first, less while cooking, off at the end
            Assert.True(steps.IndexOf(CookInstruction.CookState.PressureRelease) < steps.IndexOf(CookInstruction.CookState.Boiling));
            var full = hobLevels.Max();
            Assert.Equal(full, hobLevels.First(level => level > 0));
            // After the first run of full-power readings, some later reading lies between off and
            // full.
            Assert.Contains(hobLevels.SkipWhile(level => level < full).SkipWhile(level => level == full), level => level > 0 && level < full);
            // the hob takes the controller's level n of the stove's levels as n/levels of the zone's power
            Assert.Equal(HobRestrictions.MaxPercent, full);
            // Integer division: with 9 levels and a maximum of 100, controller level 3 gives 3 *
            // 100 / 9 = 33.
            Assert.Contains(shares, share => share.Controller > 0 && share.Controller < levels && share.Hob == share.Controller * HobRestrictions.MaxPercent / levels);
            // the hob's report of the zone's level reached the controller in its levels
            Assert.True(confirmed);
            // After End, the hob gets up to 30 more seconds to turn the zone off.
            await Run(() => _hob.Zones[1].LevelValue == 0, 30);
            Assert.InRange(assistant.LidTemperature.Value, 90, 100);
            Assert.Equal(100, assistant.ProgressPercent);
            // the controller's messages with the server's texts
            Assert.Equal("Turn the heat down: the Durotherm Hotpan simmers.", assistant.ControllerMessage.Text);
            Assert.Contains(assistant.CookControllerInstructions, step => step.Instruction.LowerText == assistant.ControllerMessage.Text);
            // the cooktop manager shows the zone cooking, then finished, then free
            Assert.Equal(new[] { ZoneState.SelectedToCook, ZoneState.ComfortCooking, ZoneState.CookingFinished }, zoneStates.Distinct());

            // a second cook, started while the first still holds the hob: the first closed, the app opens the
            // chooser for the second, and the user's zone is taken
            Navigation.NavigateBack();
            var second = Cook(page);
            // Closing the first assistant frees its zone and writes its cook log.
            assistant.OnBeforeClose(() => { });
            Assert.Equal((ZoneState.FreeToUse, null), (zone.State, zone.Assistant));
            Assert.NotEmpty(Directory.GetFiles(Repository.Instance.LogPath, "cook_*.csv"));
            manager.Cleanup();
            await Choose(second, 1);
            Assert.Same(second, zone.Assistant);
            await Run(() => _hob.Zones[1].LevelValue > 0, 600);
            // one chooser: the first cook's hob control, let go, no longer hears the hob
            Assert.Single(Navigation.Pages, opened => opened.PageKey == ViewModelLocator.CooktopSelectorPageKey);
        }

        [Fact]
        public async Task LidLostMidCookReachesTheControllersErrorWithTheServersText()
        {
            var assistant = Cook(await OpenPage(paired: true));
            await Choose(assistant, 1);
            await Run(() => assistant.CurrentInstruction?.State == CookInstruction.CookState.Boiling, 1800);

            // out of the lid's range: its temperatures no longer come
            _lid.IntervalMs = 600000;
            await Run(() => assistant.ControllerErrorMessage?.MessageId == 200, 1800);
            Assert.Equal("Put the Durotherm Hotpan back on the stove.", assistant.ControllerErrorMessage.Text);
            // the help comes first; the error's dialog names its number, and Stop pauses the cook
            var dialog = (Dialog)DependencyService.Get<IDialog>();
            // The error alone opens no dialog; ShowError opens it.
            Assert.False(dialog.IsOpen);
            assistant.ShowError(assistant.ControllerErrorMessage);
            Assert.Equal(("Cook controller error", "Press Continue for more details.\n\nMessage 200", "Continue", "Stop"),
                (dialog.Title, dialog.Message, dialog.ButtonTitle, dialog.SecondaryButtonTitle));
            dialog.PressSecondaryButton();
            // Stop leaves the process paused, not ended, within five simulated seconds.
            await Run(() => Process(assistant).CurrentProcessState == CookProcess.State.Pause, 5);
        }

        [Fact]
        public async Task WithoutAPairedHobTheZoneTheUserChoosesTakesTheControllersPower()
        {
            var page = await OpenPage(paired: false);
            // The pot moves from zone 1 to zone 2, so zone 1 must stay off.
            _hob.PlacePot(1, false);
            _hob.PlacePot(2);
            var assistant = Cook(page);
            var process = Process(assistant);

            // the controller asks for power before the user has chosen the zone: the zone chosen then takes it
            await Run(() => process.CurrentPowerLevel > 0, 1800);
            await Choose(assistant, 2);
            await Run(() => _hob.Zones[2].LevelValue == process.CurrentPowerLevel * HobRestrictions.MaxPercent / Repository.Instance.StoveParameters.PowerLevels, 5);
            Assert.Equal(0, _hob.Zones[1].LevelValue);
        }

        [Fact]
        public async Task APotTooSmallForTheRecipeShowsTheDialog()
        {
            var page = await OpenPage(paired: true);
            var before = Navigation.Pages.Count;
            // for 4 the broccoli fills 80 % of the 3 l Hotpan
            for (var persons = 2; persons < 4; persons++)
            {
                var built = RecipePageTests.Built(page);
                page.OnIncrementPersonsClicked();
                await built;
            }
            ChooseCookSetup(page);

            page.BaseRecipeViewModel.OnStartCookAssistantClicked();
            var dialog = (Dialog)DependencyService.Get<IDialog>();
            Assert.Equal(("Attention", "The pot is too small for this recipe.", "OK"), (dialog.Title, dialog.Message, dialog.ButtonTitle));
            Assert.Equal(before, Navigation.Pages.Count);
            // the hob control made for the cook that did not start has let go: it does not connect to the hob
            Assert.False(SpinWait.SpinUntil(() => _hob.GetConnectedDevices().Count > 0, TimeSpan.FromSeconds(4)));
        }

        /// <summary>
        /// Single throws unless exactly one section has a cook scenario.
        /// </summary>
        private static void ChooseCookSetup(RecipeViewModel page) =>
            page.BaseRecipeViewModel.Scenario = page.Collection.Categories.SelectMany(category => category.Sections).Single(section => section.HasCookScenario).CookScenario;
    }
}
