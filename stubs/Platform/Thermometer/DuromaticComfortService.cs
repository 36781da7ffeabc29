// Stand-in for the pot-lid thermometer (the Duromatic Comfort / HotPan lid) and the platform's Bluetooth service
// that reaches it (on iOS: 004's DuromaticComfortService over CoreBluetooth), behind IDuromaticComfortService.
// The simulated lid sits on a pot on the simulated hob: the pot's temperature rises with the power of the zone
// the hob detects the pot on (the zone's power at its level) and falls towards the room's without. The lid
// advertises while scanned for, connects, and while its temperature readings are on it notifies the Health
// Thermometer temperature measurement (service 0x1809, characteristic 0x2A1E: a flags byte, then the
// temperature as an IEEE-11073 32-bit FLOAT); the service decodes each notification and reports it to the manager.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.Communication;
using BrileRia.Communication.DuromaticComfort;
using BrileRia.Model;
using BrileRia.Platform.Hob;
using BrileRia.Storage;

namespace BrileRia.Platform.Thermometer
{
    public class DuromaticComfortService : IDuromaticComfortService
    {
        /// <summary>
        /// Flags bit 0 of the temperature measurement: the value is in Fahrenheit
        /// </summary>
        public const byte FahrenheitFlag = 0x01;

        private readonly SimulatedHobService _hob;
        private readonly object _lock = new object();
        private BluetoothManager _manager;
        private CancellationTokenSource _advertising;
        private CancellationTokenSource _notifying;
        private BluetoothDevice _connected;
        private DateTime _lastStep = DateTime.UtcNow;

        public string Name { get; set; } = "Prod_V2_KR_DUROLIGHT_0042";
        public string Identifier { get; } = Guid.NewGuid().ToString();
        public int Rssi { get; set; } = -62;

        /// <summary>
        /// How often the lid advertises and notifies its temperature
        /// </summary>
        public int IntervalMs { get; set; } = 1000;

        public double RoomCelsius { get; set; } = 20;

        /// <summary>
        /// The pot with its content: about 2 l of water
        /// </summary>
        public double HeatCapacityJoulesPerKelvin { get; set; } = 9000;

        public double LossWattsPerKelvin { get; set; } = 4;
        public double BoilingCelsius { get; set; } = 100;
        public double TemperatureCelsius { get; private set; }

        public bool IsScanning => _advertising != null;
        public BluetoothManager.State CurrentHostState => BluetoothManager.State.PoweredOn;
        public bool SupportsEnableBluetoothPrompt => false;

        public DuromaticComfortService(SimulatedHobService hob)
        {
            _hob = hob;
            TemperatureCelsius = RoomCelsius;
        }

        public void Initialize(BluetoothManager bluetoothManager)
        {
            _manager = bluetoothManager;
            // the adapter of the simulation is always on; like the platform's, it reports its state to a new manager
            _manager.StateChange(BluetoothManager.State.PoweredOn);
        }

        public void StartScanning()
        {
            if (!_manager.DeviceNamePrefixes.Any(prefix => Name.StartsWith(prefix, StringComparison.Ordinal)))
            {
                return;
            }
            var advertising = new CancellationTokenSource();
            lock (_lock)
            {
                StopScanning();
                _advertising = advertising;
            }
            Repeat(advertising.Token, () =>
            {
                if (_connected == null)
                {
                    _manager.PeripheralDiscovered(this, Identifier, Name, this, Rssi, true, null);
                }
            });
        }

        public void StopScanning()
        {
            lock (_lock)
            {
                _advertising?.Cancel();
                _advertising = null;
            }
        }

        /// <summary>
        /// Connects the lid; as on the platform, its services and characteristics are discovered and its
        /// temperature notifications subscribed right after.
        /// </summary>
        public void ConnectToDevice(IBluetoothDevice device)
        {
            if (device.PeripheralIdentifier != Identifier)
            {
                return;
            }
            Task.Run(() =>
            {
                _connected = (BluetoothDevice)device;
                _manager.DeviceConnected(this, _connected, this);
                DiscoverServices(device);
                EnableTemperatureReadings(device, true);
            });
        }

        public void DiscoverServices(IBluetoothDevice device)
        {
            if (device == _connected)
            {
                _manager.ServicesDiscovered(this, _connected);
            }
        }

        public void DisconnectDevice(IBluetoothDevice device)
        {
            if (device == null || device != _connected)
            {
                return;
            }
            EnableTemperatureReadings(device, false);
            _connected = null;
            _manager.DeviceDisconnected(this, (BluetoothDevice)device);
        }

        public void ReadRssi(IBluetoothDevice device)
        {
            if (device == _connected)
            {
                _manager.DeviceNewRssi(this, _connected, Rssi);
            }
        }

        public void EnableTemperatureReadings(IBluetoothDevice device, bool enable)
        {
            if (device != _connected)
            {
                return;
            }
            var notifying = new CancellationTokenSource();
            lock (_lock)
            {
                _notifying?.Cancel();
                _notifying = enable ? notifying : null;
            }
            if (enable)
            {
                Repeat(notifying.Token, () => ProcessIndication(device, Measure()));
            }
        }

        /// <summary>
        /// The lid sleeps: it stops measuring until it is woken and connected again
        /// </summary>
        public void SleepDevice(IBluetoothDevice device)
        {
            EnableTemperatureReadings(device, false);
        }

        public void EnableBluetoothPrompt()
        {
            _manager?.StateChange(BluetoothManager.State.PoweredOn);
        }

        public void Dispose()
        {
            StopScanning();
            lock (_lock)
            {
                _notifying?.Cancel();
            }
        }

        /// <summary>
        /// The lid's measurement: the pot heated by its zone (and losing heat to the room) since the last one, as the 0x2A1E value
        /// (flags: Celsius, no time stamp, no type; mantissa in hundredths, exponent -2)
        /// </summary>
        private byte[] Measure()
        {
            var now = DateTime.UtcNow;
            double seconds = (now - _lastStep).TotalSeconds;
            _lastStep = now;
            var zone = _hob.Zones.FirstOrDefault(z => z.PotOnArea);
            double watts = zone == null ? 0 : zone.Power * Math.Min((int)zone.LevelValue, 100) / 100.0;
            // towards the temperature at which the pot loses what the zone gives
            double balance = RoomCelsius + watts / LossWattsPerKelvin;
            double celsius = balance + (TemperatureCelsius - balance) * Math.Exp(-LossWattsPerKelvin * seconds / HeatCapacityJoulesPerKelvin);
            TemperatureCelsius = Math.Min(celsius, BoilingCelsius);
            int mantissa = (int)Math.Round(TemperatureCelsius * 100);
            return new byte[] { 0, (byte)mantissa, (byte)(mantissa >> 8), (byte)(mantissa >> 16), unchecked((byte)-2) };
        }

        /// <summary>
        /// Decodes a temperature measurement notification and reports the temperature in Celsius
        /// </summary>
        private void ProcessIndication(IBluetoothDevice device, byte[] value)
        {
            int mantissa = value[1] | value[2] << 8 | (sbyte)value[3] << 16;
            double temperature = mantissa * Math.Pow(10, (sbyte)value[4]);
            if ((value[0] & FahrenheitFlag) != 0)
            {
                temperature = (temperature - 32) * 5 / 9;
            }
            (_manager as DuromaticComfortManager)?.DeviceNewTemperature(this, (BluetoothDevice)device, (float)temperature);
        }

        private void Repeat(CancellationToken token, Action action)
        {
            Task.Run(async () =>
            {
                while (!token.IsCancellationRequested)
                {
                    await Task.Delay(IntervalMs, token).ContinueWith(_ => { });
                    if (!token.IsCancellationRequested)
                    {
                        action();
                    }
                }
            });
        }
    }
}
