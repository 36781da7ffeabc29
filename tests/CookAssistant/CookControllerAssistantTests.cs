using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BrileRia.Core.CookAssistant;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Communication.DuromaticComfort;
using BrileRia.Platform.Hob;
using BrileRia.Platform.Thermometer;
using BrileRia.Platform.Views;
using BrileRia.Start;
using BrileRia.Storage;
using BrileRia.Views.Dialogs;
using ComfortControl.Facade;
using HobController.Communication;
using RecipeDatabaseClient.Cooking.Scenario;
using Tests.Assistants;
using Tests.Cook;
using Xamarin.Forms;
using Xunit;

namespace Tests.CookAssistant
{
    /// <summary>
    /// The cook controller assistant (J10) over the guided hob (J11): a recipe's scenario cooked with the lid's
    /// temperatures and the zone's levels; the cook process's clock is moved by the test.
    /// </summary>
    public class CookControllerAssistantTests : IClassFixture<RecipeServerFixture>, IDisposable
    {
        private readonly RecipeServerFixture _server;
        private readonly TestClock _clock = new TestClock();
        private readonly SimulatedHobService _hob;
        private readonly DuromaticComfortService _lid;
        private readonly IDuromaticComfortService _appLid;
        private readonly bool _addedPrefix;
        private CooktopControl _control;

        public CookControllerAssistantTests(RecipeServerFixture server)
        {
            _server = server;
            AppStart.LaunchAsync(RecipeServerFixture.NewDataFolder(), server.BaseUrl.ToString()).Wait();
            DependencyService.Register<TimeProvider>(_clock);
            _hob = (SimulatedHobService)DependencyService.Get<IHobService>();
            // the recipe's pot: a Durotherm Hotpan with its lid, cold
            _appLid = DependencyService.Get<IDuromaticComfortService>();
            _lid = new DuromaticComfortService(_hob) { Name = "Prod_V3_KR_HOTPAN_0042", IntervalMs = 10, HeatCapacityJoulesPerKelvin = 2, LossWattsPerKelvin = 0.5 };
            DependencyService.Register<IDuromaticComfortService>(_lid);
            _addedPrefix = !HobManager.DeviceNamePrefixes.Contains("EgoHob");
            if (_addedPrefix)
            {
                HobManager.DeviceNamePrefixes.Add("EgoHob");
            }
            _hob.PlacePot(1);
        }

        public void Dispose()
        {
            _control?.Dispose();
            _hob.PlacePot(1, false);
            _hob.PlacePot(2, false);
            _hob.Zones[1].LevelValue = _hob.Zones[2].LevelValue = 0;
            _lid.Dispose();
            DependencyService.Register(_appLid);
            DependencyService.Register<TimeProvider>(TimeProvider.System);
            if (_addedPrefix)
            {
                HobManager.DeviceNamePrefixes.Remove("EgoHob");
            }
        }

        /// <summary>
        /// The assistant of the recipe, put on the zone the pot stands on, its hob guided or chosen by hand.
        /// </summary>
        private async Task<CookControllerAssistant> Start(Func<Assistant, CooktopControl> control)
        {
            var scenario = Assert.IsAssignableFrom<CookControllerScenario>(await TimerAssistantTests.ScenarioOf(_server, "Steamed broccoli"));
            var assistant = new CookControllerAssistant { SelectedZone = _hob.Zones[1].PotOnArea ? Repository.Instance.Stove.Cooktop.Zones[1] : null };
            assistant.CooktopControl = _control = control(assistant);
            assistant.Initialize(scenario);
            return assistant;
        }

        /// <summary>
        /// Moves the cook process's clock a second at a time while the lid sends, until done.
        /// </summary>
        private async Task Run(Func<bool> done, int seconds)
        {
            for (var s = 0; s < seconds && !done(); s++)
            {
                _clock.Advance(TimeSpan.FromSeconds(1));
                await Task.Delay(10);
            }
            Assert.True(done());
        }

        [Fact]
        public async Task GuidedRecipeHeatsCooksAndEndsWithTheZoneFollowingTheController()
        {
            var assistant = await Start(a => new CooktopControlGuided(a));
            var levels = new List<int>();
            var steps = new List<CookInstruction.CookState>();

            await Run(() =>
            {
                levels.Add(_hob.Zones[1].LevelValue);
                steps.Add(assistant.CurrentInstruction?.State ?? CookInstruction.CookState.Running);
                return assistant.CurrentInstruction?.State == CookInstruction.CookState.End;
            }, 1800);

            // heating up, then cooking, to the end; full power first, less while cooking, off at the end
            Assert.True(steps.IndexOf(CookInstruction.CookState.PressureRelease) < steps.IndexOf(CookInstruction.CookState.Boiling));
            var full = levels.Max();
            Assert.Equal(full, levels.First(level => level > 0));
            Assert.Contains(levels.SkipWhile(level => level < full).SkipWhile(level => level == full), level => level > 0 && level < full);
            await Run(() => _hob.Zones[1].LevelValue == 0, 30);
            Assert.InRange(assistant.LidTemperature.Value, 90, 100);
            Assert.Equal(100, assistant.ProgressPercent);
            // the controller's messages with the server's texts
            Assert.Equal("Turn the heat down: the Durotherm Hotpan simmers.", assistant.ControllerMessage.Text);
            Assert.Contains(assistant.CookControllerInstructions, step => step.Instruction.LowerText == assistant.ControllerMessage.Text);

            assistant.OnBeforeClose(() => { });
            _control.Dispose();
            Assert.NotEmpty(Directory.GetFiles(Repository.Instance.LogPath, "cook_*.csv"));
        }

        [Fact]
        public async Task LidLostMidCookReachesTheControllersErrorWithTheServersText()
        {
            var assistant = await Start(a => new CooktopControlGuided(a));
            await Run(() => assistant.CurrentInstruction?.State == CookInstruction.CookState.Boiling, 1800);

            // out of the lid's range: its temperatures no longer come
            _lid.IntervalMs = 600000;
            await Run(() => assistant.ControllerErrorMessage?.MessageId == 200, 1800);
            Assert.Equal("Put the Durotherm Hotpan back on the stove.", assistant.ControllerErrorMessage.Text);
            // the help comes first; the error's dialog names its number, and Stop pauses the cook
            var dialog = (Dialog)DependencyService.Get<IDialog>();
            Assert.False(dialog.IsOpen);
            assistant.ShowError(assistant.ControllerErrorMessage);
            Assert.Equal(("Cook controller error", "Press Continue for more details.\n\nMessage 200", "Continue", "Stop"),
                (dialog.Title, dialog.Message, dialog.ButtonTitle, dialog.SecondaryButtonTitle));
            dialog.PressSecondaryButton();
            var process = (CachingCookProcess)typeof(CookControllerAssistant).GetField("_cookProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(assistant);
            await Run(() => process.CurrentProcessState == CookProcess.State.Pause, 5);

            assistant.OnBeforeClose(() => { });
        }

        [Fact]
        public async Task ManualZoneChoiceTakesTheControllersPower()
        {
            _hob.PlacePot(1, false);
            _hob.PlacePot(2);
            var assistant = await Start(a => new CooktopControlManual(a));
            var levels = new List<int>();

            // the user chooses the zone once the hob is connected
            await Run(() => _hob.GetConnectedDevices().Count > 0, 500);
            _control.OnDidSelectZone(Repository.Instance.Stove.Cooktop.Zones[2]);
            await Run(() => _hob.Zones[2].LevelValue > 0, 1800);
            Assert.Equal(0, _hob.Zones[1].LevelValue);

            assistant.OnBeforeClose(() => { });
        }
    }
}
