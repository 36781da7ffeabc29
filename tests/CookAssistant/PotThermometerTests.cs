using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.Communication.DuromaticComfort;
using BrileRia.Platform.Hob;
using BrileRia.Platform.Thermometer;
using BrileRia.Start;
using BrileRia.Storage;
using HobController.Communication;
using Xamarin.Forms;
using Xunit;

namespace Tests.CookAssistant
{
    /// <summary>
    /// Plays the assistant: connects the lid it is told of and takes its temperatures.
    /// </summary>
    public class PotThermometerTests : IDuromaticComfortManagerDelegate
    {
        private readonly List<float> _temperatures = new List<float>();
        private readonly TaskCompletionSource<BluetoothDevice> _connected = new TaskCompletionSource<BluetoothDevice>(TaskCreationOptions.RunContinuationsAsynchronously);
        private DuromaticComfortManager _manager;
        private Func<float, bool> _awaited;
        private TaskCompletionSource<float> _temperature;

        [Fact]
        public async Task LidTemperatureRisesWithThePowerOfTheZoneThePotStandsOnAndFallsWithout()
        {
            AppStart.InitData(RecipeServerFixture.NewDataFolder());
            AppStart.Register("http://127.0.0.1:9/");
            var hob = (SimulatedHobService)DependencyService.Get<IHobService>();
            // a lid of its own: an assistant of an earlier test may still be scanning for the app's
            var appLid = DependencyService.Get<IDuromaticComfortService>();
            DependencyService.Register<IDuromaticComfortService>(new DuromaticComfortService(hob) { IntervalMs = 20, HeatCapacityJoulesPerKelvin = 100 });
            hob.PlacePot(1);

            _manager = new DuromaticComfortManager(this);
            DependencyService.Register(appLid);
            _manager.Initialize();
            _manager.StartScanning();
            var device = await _connected.Task.WaitAsync(TimeSpan.FromSeconds(15));
            _manager.StopScanning();
            Assert.Same(device, _manager.LastConnectedDuromaticDevice);
            Assert.InRange(await Temperature(t => true), 19.9f, 20.1f);

            hob.Zones[1].LevelValue = 60;
            float hot = await Temperature(t => t > 30);
            hob.Zones[1].LevelValue = 0;
            await Temperature(t => t < hot - 0.5);

            _manager.Disconnect(device);
            Assert.Equal(BrileRia.Communication.BluetoothManager.PeripheralState.Disconnected, device.State);
        }

        private Task<float> Temperature(Func<float, bool> awaited)
        {
            lock (_temperatures)
            {
                _awaited = awaited;
                _temperature = new TaskCompletionSource<float>(TaskCreationOptions.RunContinuationsAsynchronously);
                return _temperature.Task.WaitAsync(TimeSpan.FromSeconds(10));
            }
        }

        public void NewTemperature(BluetoothDevice device, float temperatureCelsius)
        {
            lock (_temperatures)
            {
                _temperatures.Add(temperatureCelsius);
                if (_awaited != null && _awaited(temperatureCelsius))
                {
                    _awaited = null;
                    _temperature.TrySetResult(temperatureCelsius);
                }
            }
        }

        public void DiscoveredDevice(BluetoothDevice device)
        {
            _manager.Connect(device);
        }

        public void Connected(BluetoothDevice device) => _connected.TrySetResult(device);

        public void BluetoothHardwareEnabled(bool enabled) { }
        public void DiscoveredDeviceBest(BluetoothDevice device) { }
        public void DiscoveredDevices(List<BluetoothDevice> newDevices, List<BluetoothDevice> storedDevices) { }
        public void ServiceDiscoveryFinished(BluetoothDevice device) { }
        public void Disconnected(BluetoothDevice device) { }
        public void NewRssi(BluetoothDevice device, int rssi) { }
    }
}
