// Stand-in for the Bluetooth cooktop (hob) and the platform's Bluetooth stack that reaches it
// (on iOS: CoreBluetooth behind 004's EgoHobService). A simulated hob behind
// HobController.Communication.IHobService: it advertises while scanning, connects, answers
// configuration, status, control areas, characteristic curve, model and serial number in the byte
// layouts 002's parsers read, takes level writes on its control areas and notifies the new area status
// and hob status, notifies a pot placed on or taken off an area, and reports an RSSI.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using HobController.Communication;
using HobController.Communication.BluetoothServices;

namespace BrileRia.Platform.Hob
{
    public class SimulatedHobService : IHobService
    {
        /// <summary>
        /// A control area (zone) of the simulated hob
        /// </summary>
        public class Zone
        {
            public byte AreaId { get; set; }
            public byte Width { get; set; }
            public byte Height { get; set; }
            public ushort Power { get; set; }
            public byte PositionX { get; set; }
            public byte PositionY { get; set; }
            public ControlAreaConfiguration.AreaShape Shape { get; set; }
            public ControlAreaConfiguration.AreaCapability[] Capabilities { get; set; }
            public bool PotOnArea { get; set; }
            public short TemperatureCelsius { get; set; } = 20;
            public ControlArea.LevelType Level { get; set; } = ControlArea.LevelType.Normalized;
            public ushort LevelValue { get; set; }
        }

        private const byte HobStandbyBit = 1 << 0;
        private const byte HobOnBit = 1 << 1;
        private const byte HobExtendedControlBit = 1 << 2;

        private readonly object _lock = new object();
        private Task _bluetoothQueue = Task.CompletedTask;
        private CancellationTokenSource _advertising;
        private List<string> _deviceNamePrefixes = new List<string>();
        private HobDevice _connected;
        private bool _subscribed;
        private bool _extendedControl;

        public event EventHandler<BluetoothAdapterState> OnBluetoothAdapterStateChanged;
        public event EventHandler<BluetoothScanResult> OnPeripheralDiscovered;
        public event EventHandler<HobDevice> OnPeripheralConnected;
        public event EventHandler<HobDevice> OnPeripheralDisconnected;
        public event EventHandler<HobDevice> OnServicesDiscovered;
        public event EventHandler<CharacteristicUpdatedEventArgs> OnCharacteristicUpdated;
        public event EventHandler<RssiReadEventArgs> OnRssiRead;

        public string Name { get; set; } = "EgoHob CTI4T64";
        public string Identifier { get; } = Guid.NewGuid().ToString();
        public string ModelNumber { get; set; } = "CTI4T64";
        public string SerialNumber { get; set; } = "SIM-4T64-000123";
        public int Rssi { get; set; } = -58;
        public short HobWidth { get; set; } = 600;
        public short HobHeight { get; set; } = 520;
        public bool IsOn { get; set; } = true;
        public int AdvertisingIntervalMs { get; set; } = 100;
        public byte[] Curve { get; set; } = { 0, 6, 12, 20, 30, 42, 56, 72, 88, 100 };
        public List<Zone> Zones { get; } = new List<Zone>();

        /// <summary>
        /// The control area changes the hob has received, as written
        /// </summary>
        public List<byte[]> ReceivedWrites { get; } = new List<byte[]>();

        public int BatchReportingCounter { get; set; }

        public SimulatedHobService()
        {
            var capabilities = new[] { ControlAreaConfiguration.AreaCapability.Warming, ControlAreaConfiguration.AreaCapability.Booster, ControlAreaConfiguration.AreaCapability.Sensor };
            Zones.Add(new Zone { AreaId = 0, Width = 21, Height = 21, Power = 2300, PositionX = 0, PositionY = 0, Shape = ControlAreaConfiguration.AreaShape.Round, Capabilities = capabilities });
            Zones.Add(new Zone { AreaId = 1, Width = 18, Height = 18, Power = 1800, PositionX = 1, PositionY = 0, Shape = ControlAreaConfiguration.AreaShape.Round, Capabilities = capabilities });
            Zones.Add(new Zone { AreaId = 2, Width = 18, Height = 18, Power = 1400, PositionX = 0, PositionY = 1, Shape = ControlAreaConfiguration.AreaShape.Round, Capabilities = capabilities });
            Zones.Add(new Zone { AreaId = 3, Width = 14, Height = 14, Power = 1200, PositionX = 1, PositionY = 1, Shape = ControlAreaConfiguration.AreaShape.Round, Capabilities = capabilities });
        }

        public void StartScanning(List<string> deviceNamePrefixes)
        {
            lock (_lock)
            {
                _deviceNamePrefixes = deviceNamePrefixes ?? new List<string>();
                if (_advertising != null)
                {
                    return;
                }
                _advertising = new CancellationTokenSource();
            }
            // the adapter of the simulation is always on; like the platform's, it reports its state to a new scan
            Enqueue(() => OnBluetoothAdapterStateChanged?.Invoke(this, BluetoothAdapterState.PoweredOn));
            var token = _advertising.Token;
            Task.Run(async () =>
            {
                // the hob advertises every interval while it is not connected; the scan reports each advertisement
                while (!token.IsCancellationRequested)
                {
                    await Task.Delay(AdvertisingIntervalMs, token).ContinueWith(_ => { });
                    if (_connected == null && MatchesPrefixes() && !token.IsCancellationRequested)
                    {
                        Enqueue(() => OnPeripheralDiscovered?.Invoke(this, new BluetoothScanResult
                        {
                            PeripheralIdentifier = Identifier,
                            PeripheralName = Name,
                            PeripheralObject = this,
                            Rssi = Rssi,
                            Connectable = true,
                            ManufacturerData = Encoding.UTF8.GetBytes(ModelNumber)
                        }));
                    }
                }
            });
        }

        private bool MatchesPrefixes()
        {
            var prefixes = _deviceNamePrefixes;
            return prefixes.Count == 0 || prefixes.Any(p => Name.StartsWith(p, StringComparison.Ordinal));
        }

        public void Connect(HobDevice device)
        {
            if (device?.PeripheralIdentifier != Identifier)
            {
                return;
            }
            device.State = BluetoothPeripheralState.Connecting;
            Enqueue(() =>
            {
                _connected = device;
                device.State = BluetoothPeripheralState.ConnectedServiceDiscovery;
                OnPeripheralConnected?.Invoke(this, device);
            });
        }

        public void Disconnect(HobDevice device)
        {
            if (device == null || device != _connected)
            {
                return;
            }
            _connected = null;
            _subscribed = false;
            device.State = BluetoothPeripheralState.Disconnected;
            Enqueue(() => OnPeripheralDisconnected?.Invoke(this, device));
        }

        public List<HobDevice> GetConnectedDevices()
        {
            var device = _connected;
            return device == null ? new List<HobDevice>() : new List<HobDevice> { device };
        }

        public void DiscoverServices(HobDevice device)
        {
            IfConnected(device, () =>
            {
                device.State = BluetoothPeripheralState.Connected;
                OnServicesDiscovered?.Invoke(this, device);
            });
        }

        public void SubscribeToConnectedDevice(HobDevice device)
        {
            if (device != null && device == _connected)
            {
                _subscribed = true;
            }
        }

        public void ReadRssi(HobDevice device)
        {
            IfConnected(device, () =>
            {
                device.Rssi = Rssi;
                OnRssiRead?.Invoke(this, new RssiReadEventArgs { Device = device, Rssi = Rssi });
            });
        }

        public void ReadHobConfiguration(HobDevice device)
        {
            var data = new byte[6];
            BitConverter.GetBytes(HobWidth).CopyTo(data, 0);
            BitConverter.GetBytes(HobHeight).CopyTo(data, 2);
            data[4] = (byte)Zones.Count;
            Answer(device, EgoCooktopServiceProfile.CooktopHobConfigurationCharacteristicUUID, data);
        }

        public void ReadHobStatus(HobDevice device)
        {
            Answer(device, EgoCooktopServiceProfile.CooktopHobStatusCharacteristicUUID, HobStatusBytes());
        }

        public void ReadCharacteristicCurve(HobDevice device)
        {
            var data = new byte[Curve.Length + 1];
            data[0] = (byte)Curve.Length;
            Curve.CopyTo(data, 1);
            Answer(device, EgoCooktopServiceProfile.CooktopCharacteristicCurveCharacteristicUUID, data);
        }

        public void ReadAreaStatus(HobDevice device, byte areaId)
        {
            var zone = FindZone(areaId);
            if (zone != null)
            {
                Answer(device, EgoCooktopServiceProfile.ControlAreaStatusCharacteristicUUID, AreaStatusBytes(zone));
            }
        }

        public void ReadAreaConfiguration(HobDevice device, byte areaId)
        {
            var zone = FindZone(areaId);
            if (zone == null)
            {
                return;
            }
            var data = new byte[10 + zone.Capabilities.Length * 2];
            data[0] = zone.AreaId;
            data[1] = zone.Width;
            data[2] = zone.Height;
            BitConverter.GetBytes(zone.Power).CopyTo(data, 3);
            data[5] = zone.PositionX;
            data[6] = zone.PositionY;
            data[7] = (byte)zone.Shape;
            data[8] = (byte)zone.Capabilities.Length;
            for (int i = 0; i < zone.Capabilities.Length; i++)
            {
                BitConverter.GetBytes((ushort)zone.Capabilities[i]).CopyTo(data, 9 + i * 2);
            }
            Answer(device, EgoCooktopServiceProfile.ControlAreaConfigurationCharacteristicUUID, data);
        }

        public void ReadModelNumber(HobDevice device)
        {
            Answer(device, EgoCooktopServiceProfile.DeviceInformationModelNumberUUID, Encoding.UTF8.GetBytes(ModelNumber));
        }

        public void ReadSerialNumber(HobDevice device)
        {
            Answer(device, EgoCooktopServiceProfile.DeviceInformationSerialNumberUUID, Encoding.UTF8.GetBytes(SerialNumber));
        }

        /// <summary>
        /// The hob takes the control area change written to it; it refuses a change for an area it does not have,
        /// and when it is off it keeps its areas at 0. The area status and the hob status are notified.
        /// </summary>
        public Task<bool> WriteControlAreaChange(HobDevice device, WriteRequest request)
        {
            if (device == null || device != _connected)
            {
                return Task.FromResult(false);
            }
            var data = request.ToBytes();
            lock (ReceivedWrites)
            {
                ReceivedWrites.Add(data);
            }
            var zone = FindZone(data[0]);
            if (zone == null)
            {
                return Task.FromResult(false);
            }
            if (IsOn)
            {
                zone.Level = (ControlArea.LevelType)data[1];
                zone.LevelValue = (ushort)(data[2] | (data[3] << 8));
            }
            Notify(EgoCooktopServiceProfile.ControlAreaStatusCharacteristicUUID, AreaStatusBytes(zone));
            Notify(EgoCooktopServiceProfile.CooktopHobStatusCharacteristicUUID, HobStatusBytes());
            return Task.FromResult(IsOn);
        }

        /// <summary>
        /// A pot is placed on (or taken off) a control area; the hob notifies the area status
        /// </summary>
        public void PlacePot(byte areaId, bool potOnArea = true)
        {
            var zone = FindZone(areaId);
            zone.PotOnArea = potOnArea;
            Notify(EgoCooktopServiceProfile.ControlAreaStatusCharacteristicUUID, AreaStatusBytes(zone));
        }

        /// <summary>
        /// The hob enters (or leaves) extended control; the hob status is notified
        /// </summary>
        public void SetExtendedControl(bool extendedControl)
        {
            _extendedControl = extendedControl;
            Notify(EgoCooktopServiceProfile.CooktopHobStatusCharacteristicUUID, HobStatusBytes());
        }

        public void Dispose()
        {
            _advertising?.Cancel();
        }

        private Zone FindZone(byte areaId)
        {
            return Zones.FirstOrDefault(z => z.AreaId == areaId);
        }

        private byte[] HobStatusBytes()
        {
            byte status = IsOn ? HobOnBit : HobStandbyBit;
            if (_extendedControl)
            {
                status |= HobExtendedControlBit;
            }
            return new byte[] { status, 0 };
        }

        /// <summary>
        /// rhi int16 (residual heat), areaId, pot on area, state (bits 1-3, as HobControl reads it: 0 extended control on,
        /// 3 its off timer started, the area powered without a pot; 0xFF unknown), temperature (4 bytes, int16 read),
        /// then the level as in a control area change: level type, uint16 level value
        /// </summary>
        private static byte[] AreaStatusBytes(Zone zone)
        {
            bool powered = zone.LevelValue > 0;
            var data = new byte[12];
            BitConverter.GetBytes((short)(powered ? 1 : 0)).CopyTo(data, 0);
            data[2] = zone.AreaId;
            data[3] = (byte)(zone.PotOnArea ? 1 : 0);
            data[4] = (byte)(!powered ? 0xFF : zone.PotOnArea ? 0 : 3 << 1);
            BitConverter.GetBytes(zone.TemperatureCelsius).CopyTo(data, 5);
            data[9] = (byte)zone.Level;
            BitConverter.GetBytes(zone.LevelValue).CopyTo(data, 10);
            return data;
        }

        /// <summary>
        /// answers a read of the connected hob
        /// </summary>
        private void Answer(HobDevice device, string uuid, byte[] data)
        {
            IfConnected(device, () => OnCharacteristicUpdated?.Invoke(this, new CharacteristicUpdatedEventArgs { Device = device, Uuid = uuid, Data = data }));
        }

        /// <summary>
        /// notifies a characteristic the connected hob was subscribed to
        /// </summary>
        private void Notify(string uuid, byte[] data)
        {
            var device = _connected;
            if (device != null && _subscribed)
            {
                Answer(device, uuid, data);
            }
        }

        private void IfConnected(HobDevice device, Action action)
        {
            Enqueue(() =>
            {
                if (device != null && device == _connected)
                {
                    action();
                }
            });
        }

        /// <summary>
        /// Bluetooth callbacks come one after the other on a queue of their own, as on the platform
        /// </summary>
        private void Enqueue(Action callback)
        {
            lock (_lock)
            {
                _bluetoothQueue = _bluetoothQueue.ContinueWith(_ => callback(), TaskScheduler.Default);
            }
        }
    }
}
