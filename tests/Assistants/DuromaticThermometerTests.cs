/*
 * Runs a DuromaticAssistant against the simulated hob with a pot-lid thermometer. The constructor
 * initialises app data and registrations, replaces the registered IDuromaticComfortService with
 * one built on the simulated hob, and places a pot on zone 1. The test heats that zone and waits
 * for the lid's reading to pass 50. Dispose undoes these steps in reverse and re-registers the
 * app's own service, so later tests see the original registration.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using BrileRia.Communication.DuromaticComfort;
using BrileRia.Core.CookAssistant;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Platform.Hob;
using BrileRia.Platform.Thermometer;
using BrileRia.Start;
using HobController.Communication;
using Xamarin.Forms;
using Xunit;

namespace Tests.Assistants
{
    /// <summary>
    /// A timer assistant with the pot thermometer: the lid in range is connected and its temperatures shown.
    /// </summary>
    public class DuromaticThermometerTests : IClassFixture<RecipeServerFixture>, IDisposable
    {
        private readonly RecipeServerFixture _server;
        private readonly SimulatedHobService _hob;
        private readonly DuromaticComfortService _lid;
        private readonly IDuromaticComfortService _appLid;

        public DuromaticThermometerTests(RecipeServerFixture server)
        {
            _server = server;
            AppStart.InitData(RecipeServerFixture.NewDataFolder());
            AppStart.Register(server.BaseUrl.ToString());
            _hob = (SimulatedHobService)DependencyService.Get<IHobService>();
            // Kept so that Dispose can register it again.
            _appLid = DependencyService.Get<IDuromaticComfortService>();
            // The short interval and low heat capacity are set so that a reading above 50 can
            // arrive within Until's wait.
            _lid = new DuromaticComfortService(_hob) { IntervalMs = 10, HeatCapacityJoulesPerKelvin = 2 };
            DependencyService.Register<IDuromaticComfortService>(_lid);
            _hob.PlacePot(1);
        }

        public void Dispose()
        {
            _hob.PlacePot(1, false);
            _hob.Zones[1].LevelValue = 0;
            _lid.Dispose();
            DependencyService.Register(_appLid);
        }

        [Fact]
        public async Task DuromaticAssistantTakesTheTemperatureOfTheLidOnTheHeatedPot()
        {
            _hob.Zones[1].LevelValue = 100;
            var assistant = Assert.IsType<DuromaticAssistant>(new AssistantSelector().Select(await TimerAssistantTests.ScenarioOf(_server, "Beef stew")));
            // No reading has arrived yet, so the condition below uses ?. and treats null as not
            // reached.
            Assert.Null(assistant.CurrentThermometerValues);

            await TimerAssistantTests.Until(() => assistant.CurrentThermometerValues?.CurrentTemperature > 50);
            // The (int) cast truncates the lid's temperature, e.g. 51.8 becomes 51, which is what
            // the assistant is expected to show.
            Assert.Equal((int)_lid.TemperatureCelsius, assistant.CurrentThermometerValues.CurrentTemperature);
            // Stopping the assistant here comes before Dispose removes the pot and switches the
            // zone off.
            assistant.Stop();
        }
    }
}
