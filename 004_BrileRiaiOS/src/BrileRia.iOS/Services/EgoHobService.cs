/*
 * Connects the app's hob interface to CoreBluetooth. One static central manager and its delegate
 * are shared by every EgoHobService instance. Each new instance subscribes itself, so central
 * callbacks fan out to all live instances. Scanning filters on the cook-top hob service UUID, and
 * each discovered peripheral is cached in DiscoveredDevices under a HobDevice key that every later
 * command looks up. Commands return at once; results come back through the peripheral delegate,
 * which decodes characteristic bytes into the subscribers' Hob.Characteristics and raises events.
 * The expected order is scan, connect, discover services, then subscribe or read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreBluetooth;
using Foundation;
using HobController;
using HobController.Common;
using HobController.Communication;
using BrileRia.iOS.Helper;
using BrileRia.iOS.Models;
using UIKit;
using XPlat.Log;

namespace BrileRia.iOS.Services
{
    public partial class EgoHobService : IHobService, IDisposable
    {
        /// <summary>
        /// Static, so all instances share one central manager; the first constructor creates it and
        /// later constructors never replace it.
        /// </summary>
        private static CBCentralManager _sharedCentralManager;
        /// <summary>
        /// Shared central delegate; the nested peripheral delegate also reads it directly to find
        /// cached peripheral data by HobDevice.
        /// </summary>
        private static EgoHobCentralManagerDelegate _sharedCentralManagerDelegate;
        /// <summary>
        /// Shared peripheral delegate; Connect overwrites it with the connected peripheral's own
        /// delegate and subscribes the calling service there.
        /// </summary>
        private static EgoHobPeripheralDelegate _sharedPeripheralDelegate;
        /// <summary>
        /// Last adapter state pushed by the central delegate's UpdatedState; it keeps its default
        /// until the first state callback arrives.
        /// </summary>
        private BluetoothAdapterState _currentAdapterState;

        /// <summary>
        /// Set on every subscriber by the peripheral delegate once a service's characteristics are
        /// discovered; the characteristic decoders write into Hob.Characteristics, so it must be
        /// non-null before values arrive.
        /// </summary>
        public HobDevice Hob;

        /// <summary>
        /// Raised from the shared delegates on every subscribed instance, so an instance also hears
        /// about devices that another instance scanned or connected.
        /// </summary>
        public event EventHandler<BluetoothAdapterState> OnBluetoothAdapterStateChanged;
        public event EventHandler<BluetoothScanResult> OnPeripheralDiscovered;
        public event EventHandler<HobDevice> OnPeripheralConnected;
        public event EventHandler<HobDevice> OnPeripheralDisconnected;
        public event EventHandler<HobDevice> OnServicesDiscovered;
        public event EventHandler<CharacteristicUpdatedEventArgs> OnCharacteristicUpdated;
        public event EventHandler<RssiReadEventArgs> OnRssiRead;

        public EgoHobService()
        {
            // The first instance creates the shared manager; later instances reuse it, so one
            // delegate serves all of them.
            if(_sharedCentralManager == null)
                _sharedCentralManager = new CBCentralManager();

            // Reuses the delegate already attached if it is ours; attaching a new one would leave
            // the subscribers registered on the old delegate without callbacks.
            _sharedCentralManagerDelegate = _sharedCentralManager.Delegate as EgoHobCentralManagerDelegate;
            if(_sharedCentralManagerDelegate==null)
                _sharedCentralManager.Delegate = _sharedCentralManagerDelegate = new EgoHobCentralManagerDelegate();

            // A new peripheral delegate is created when the manager's delegate is not an
            // EgoHobPeripheralDelegate; Connect later swaps in the peripheral's own delegate.
            _sharedPeripheralDelegate = _sharedCentralManager.Delegate as EgoHobPeripheralDelegate;
            if (_sharedPeripheralDelegate == null)
                _sharedPeripheralDelegate = new EgoHobPeripheralDelegate();

            // Registers this instance for central callbacks; without a matching Dispose the static
            // delegate keeps the instance reachable and keeps raising its events.
            _sharedCentralManagerDelegate.Subscribe(this);
        }

        public void Dispose()
        {
            // Removes this instance from the central delegate's subscriber list only; the
            // peripheral delegate's list is left as it is.
            _sharedCentralManagerDelegate.UnSubscribe(this);
        }

        public void StartScanning()
        {
            // Does nothing and logs nothing unless the adapter is powered on; callers can wait for
            // OnBluetoothAdapterStateChanged reporting PoweredOn first.
            if (_sharedCentralManager.State == CBCentralManagerState.PoweredOn)
            {
                // Scans only for peripherals advertising the 16-bit cook-top hob service UUID;
                // each match arrives in DiscoveredPeripheral and is cached there.
                CBUUID cookTopHobService = CBUUID.FromPartial((ushort) ServiceIds.CookTopHobService);
                CookingLogging.Log("EgoHobService: Start Scanning ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                _sharedCentralManager.ScanForPeripherals(new[] {cookTopHobService});
            }
        }

        public bool IsScanning { get { return _sharedCentralManager.IsScanning; } }

        public void Connect(HobDevice device)
        {
            // Requires the adapter to be powered on; in any other state the call returns without
            // connecting or logging.
            if (_sharedCentralManager.State == CBCentralManagerState.PoweredOn)
            {
                // Scanning stops before connecting, so StartScanning must be called again to find
                // further devices.
                _sharedCentralManager.StopScan();

                PeripheralData cachedPeripheralData;
                // Only devices reported by DiscoveredPeripheral are in the cache; a HobDevice
                // built elsewhere must match the cached key for the lookup to succeed.
                if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
                {
                    CookingLogging.Log("EgoHobService: Connect ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                    // Asynchronous: completion is reported by the central delegate's
                    // ConnectedPeripheral, which raises OnPeripheralConnected on every subscriber.
                    _sharedCentralManager.ConnectPeripheral(cachedPeripheralData.Peripheral);
                    // The explicit cast throws if the peripheral's delegate has another type, and
                    // a null delegate makes the next Subscribe throw; the static field is shared,
                    // so all instances now use this peripheral's delegate.
                    _sharedPeripheralDelegate = (EgoHobPeripheralDelegate) cachedPeripheralData.Peripheral.Delegate;
                    // This subscription lets characteristic and RSSI callbacks from the peripheral
                    // reach this service; calling Connect twice adds it twice and doubles those
                    // events.
                    _sharedPeripheralDelegate.Subscribe(this);
                }
                else
                {
                    CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
                }
            }
        }

        public void Disconnect(HobDevice device)
        {
            PeripheralData cachedPeripheralData;
            // Unlike Connect there is no power-state check before cancelling.
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                CookingLogging.Log("EgoHobService: Disconnect ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                // The result arrives through DisconnectedPeripheral, which raises
                // OnPeripheralDisconnected on every subscriber of the central delegate.
                _sharedCentralManager.CancelPeripheralConnection(cachedPeripheralData.Peripheral);
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        public void DiscoverServices(HobDevice device)
        {
            // Returns silently until Hob is set, which the peripheral delegate does only after a
            // service's characteristics have been discovered.
            if(Hob==null)
                return;
            PeripheralData cachedPeripheralData;
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                // Discovery needs a live connection; a cached but unconnected peripheral is
                // skipped without any log entry.
                if (cachedPeripheralData.Peripheral.State == CBPeripheralState.Connected)
                {
                    CookingLogging.Log("EgoHobService: Discover Services ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);

                    CBUUID cookTopHobService = CBUUID.FromPartial((ushort) ServiceIds.CookTopHobService);
                    CBUUID deviceInformationService = CBUUID.FromPartial((ushort) ServiceIds.DeviceInformationService);

                    // Limits discovery to the hob service and the device information service;
                    // DiscoveredService then requests the characteristics of each one found.
                    cachedPeripheralData.Peripheral.DiscoverServices(new[] { cookTopHobService, deviceInformationService });
                }
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        public void SubscribeToConnectedDevice(HobDevice device)
        {
            PeripheralData cachedPeripheralData;
            // An unknown device is ignored here without logging, unlike the other commands.
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                if (cachedPeripheralData.Peripheral.State == CBPeripheralState.Connected)
                {
                    CookingLogging.Log("EgoHobService: Subscribe To Connected Device ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);

                    // First throws InvalidOperationException when the hob service or the
                    // status-messages characteristic is missing, and null Services or
                    // Characteristics throw too, so this must follow OnServicesDiscovered.
                    CBService service = cachedPeripheralData.Peripheral.Services.First(s => s.UUID.GetValueFromCbUuId() == (int)ServiceIds.CookTopHobService);
                    CBCharacteristic statusMessagesCharacteristic = service.Characteristics.First(c => c.UUID.GetValueFromCbUuId() == (int)CharacteristicIds.CooktopStatusMessages);

                    // Turns on notifications; each later change arrives in
                    // UpdatedCharacterteristicValue, whose branch for this characteristic only
                    // logs it.
                    cachedPeripheralData.Peripheral.SetNotifyValue(true, statusMessagesCharacteristic);
                }
            }
        }

        public void ReadRssi(HobDevice device)
        {
            PeripheralData cachedPeripheralData;
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                // An unconnected peripheral is skipped without logging.
                if (cachedPeripheralData.Peripheral.State == CBPeripheralState.Connected)
                {
                    CookingLogging.Log("EgoHobService: Read Rssi ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                    // The value comes back through the peripheral delegate's RssiRead, which
                    // raises OnRssiRead on that delegate's subscribers.
                    cachedPeripheralData.Peripheral.ReadRSSI();
                }
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        public void ReadHobConfiguration(HobDevice device)
        {
            PeripheralData cachedPeripheralData;
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                // Only entries created by DiscoveredPeripheral are EgoHobPeripheralData; any other
                // PeripheralData type is skipped.
                if (cachedPeripheralData is EgoHobPeripheralData ePeripheralData)
                {
                    // Searches every discovered service for the configuration characteristic; null
                    // Services yields null and null Characteristics counts as empty, so before
                    // discovery the call does nothing and logs nothing.
                    var config = ePeripheralData.Peripheral.Services?.SelectMany(s => s.Characteristics ?? new CBCharacteristic[0]).FirstOrDefault(c => c.UUID.GetValueFromCbUuId() == (int)CharacteristicIds.CooktopHobConfiguration);
                    if (config != null)
                    {
                        CookingLogging.Log("EgoHobService: Read Hob Configuration ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                        // The bytes arrive asynchronously in UpdatedCharacterteristicValue, which
                        // needs at least 7 bytes before it raises OnCharacteristicUpdated.
                        ePeripheralData.Peripheral.ReadValue(config);
                    }
                }
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        public void ReadHobStatus(HobDevice device)
        {
            PeripheralData cachedPeripheralData;
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                if (cachedPeripheralData is EgoHobPeripheralData ePeripheralData)
                {
                    // Same search as ReadHobConfiguration, keyed on the hob status id; the reply
                    // is decoded only if it has at least 10 bytes.
                    var status = ePeripheralData.Peripheral.Services?.SelectMany(s => s.Characteristics ?? new CBCharacteristic[0]).FirstOrDefault(c => c.UUID.GetValueFromCbUuId() == (int)CharacteristicIds.CooktopHobStatus);
                    if (status != null)
                    {
                        CookingLogging.Log("EgoHobService: Read Hob Status ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                        ePeripheralData.Peripheral.ReadValue(status);
                    }
                }
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        public void ReadCharacteristicCurve(HobDevice device)
        {
            PeripheralData cachedPeripheralData;
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                if (cachedPeripheralData is EgoHobPeripheralData ePeripheralData)
                {
                    // Same flattened search over all services' characteristics, keyed on the
                    // characteristic-curve id.
                    var characteristic = ePeripheralData.Peripheral.Services?.SelectMany(s => s.Characteristics ?? new CBCharacteristic[0]).FirstOrDefault(c => c.UUID.GetValueFromCbUuId() == (int)CharacteristicIds.CooktopCharacteristicCurve);
                    if (characteristic != null)
                    {
                        CookingLogging.Log("EgoHobService: Read Characteristic Curve ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                        ePeripheralData.Peripheral.ReadValue(characteristic);
                    }
                }
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        public void ReadAreaStatus(HobDevice device, byte areaId)
        {
            PeripheralData cachedPeripheralData;
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                if (cachedPeripheralData is EgoHobPeripheralData ePeripheralData)
                {
                    // Finds the area status characteristic the same way; nothing is written or
                    // read if it has not been discovered.
                    var model = ePeripheralData.Peripheral.Services?.SelectMany(s => s.Characteristics ?? new CBCharacteristic[0]).FirstOrDefault(c => c.UUID.GetValueFromCbUuId() == (int)CharacteristicIds.ControlAreaStatus);
                    if (model != null)
                    {
                        CookingLogging.Log("EgoHobService: Read Area Status ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                        // Writes the one-byte areaId with response before reading; the decoded
                        // reply carries an area id in byte 0, so listeners can tell which area it
                        // describes.
                        ePeripheralData.Peripheral.WriteValue(NSData.FromArray(new[] { areaId }), model, CBCharacteristicWriteType.WithResponse);
                        // The read is issued right after the write call returns, not chained to
                        // WroteCharacteristicValue.
                        ePeripheralData.Peripheral.ReadValue(model);
                    }
                }
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        public void ReadAreaConfiguration(HobDevice device, byte areaId)
        {
            PeripheralData cachedPeripheralData;
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                if (cachedPeripheralData is EgoHobPeripheralData ePeripheralData)
                {
                    var configuration = ePeripheralData.Peripheral.Services?.SelectMany(s => s.Characteristics ?? new CBCharacteristic[0]).FirstOrDefault(c => c.UUID.GetValueFromCbUuId() == (int)CharacteristicIds.ControlAreaConfiguration);
                    if (configuration != null)
                    {
                        CookingLogging.Log("EgoHobService: Read Area Configuration ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                        // Same write-then-read sequence as ReadAreaStatus; the reply needs at
                        // least 5 bytes to be decoded.
                        ePeripheralData.Peripheral.WriteValue(NSData.FromArray(new[] { areaId }), configuration, CBCharacteristicWriteType.WithResponse);
                        ePeripheralData.Peripheral.ReadValue(configuration);
                    }
                }
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        public void ReadModelNumber(HobDevice device)
        {
            PeripheralData cachedPeripheralData;
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                CookingLogging.Log("EgoHobService: Read Model Number ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        public void ReadSerialNumber(HobDevice device)
        {
            PeripheralData cachedPeripheralData;
            if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out cachedPeripheralData))
            {
                CookingLogging.Log("EgoHobService: Read Serial Number ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
            }
            else
            {
                CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
            }
        }

        /// <summary>
        /// Per-peripheral cache entry created in DiscoveredPeripheral; DiscoveredCharacteristic
        /// fills its write-only characteristic slots as they are found.
        /// </summary>
        protected class EgoHobPeripheralData : PeripheralData
        {
            /// <summary>
            /// One slot per hob characteristic, set only through the setters below.
            /// </summary>
            CBCharacteristic _hobConfiguration, _hobStatus, _statusMessages, _characteristicCurve, _areaChange, _areaConfiguration, _areaStatus;

            public CBCharacteristic CooktopHobConfigurationCharacteristic {set { _hobConfiguration = value; } }
            public CBCharacteristic CooktopHobStatusCharacteristic {set { _hobStatus = value; } }
            public CBCharacteristic CooktopStatusMessagesCharacteristic {set { _statusMessages = value; } }
            public CBCharacteristic CooktopCharacteristicCurveCharacteristic {set { _characteristicCurve = value; } }
            public CBCharacteristic ControlAreaChangeCharacteristic {set { _areaChange = value; } }
            public CBCharacteristic ControlAreaConfigurationCharacteristic {set { _areaConfiguration = value; } }
            public CBCharacteristic ControlAreaStatusCharacteristic {set { _areaStatus = value; } }
        }

        protected partial class EgoHobCentralManagerDelegate : CBCentralManagerDelegate
        {
            /// <summary>
            /// Subscriber list for the single static central delegate; duplicates are allowed, and
            /// Remove drops only one occurrence.
            /// </summary>
            readonly List<EgoHobService> _subscribers = new List<EgoHobService>();

            List<EgoHobService> _Subscribers
            {
                get { return _subscribers; }
            }

            /// <summary>
            /// Read-only view over the same live list; enumerating it while Subscribe or
            /// UnSubscribe runs throws.
            /// </summary>
            public IEnumerable<EgoHobService> Subscribers => _Subscribers;

            public void Subscribe(EgoHobService service)
            {
                _subscribers.Add(service);
            }

            public void UnSubscribe(EgoHobService service)
            {
                _subscribers.Remove(service);
            }

            /// <summary>
            /// Iterates the live list, so a handler that constructs or disposes an EgoHobService
            /// during a callback changes the list mid-loop and the enumerator throws
            /// InvalidOperationException.
            /// </summary>
            void ExecuteForSubcribers(Action<EgoHobService> action)
            {
                foreach (var service in _subscribers)
                {
                    action(service);
                }
            }

            public override void UpdatedState(CBCentralManager central)
            {
                // Starts as Unknown, so any state not listed below, such as
                // CBCentralManagerState.Unknown, is reported as Unknown.
                var state = BluetoothAdapterState.Unknown;

                switch (central.State)
                {
                    case CBCentralManagerState.Resetting:
                        state = BluetoothAdapterState.Resetting;
                        break;

                    case CBCentralManagerState.Unsupported:
                        state = BluetoothAdapterState.Unsupported;
                        break;

                    case CBCentralManagerState.Unauthorized:
                        state = BluetoothAdapterState.Unauthorized;
                        break;

                    case CBCentralManagerState.PoweredOff:
                        state = BluetoothAdapterState.PoweredOff;
                        break;

                    case CBCentralManagerState.PoweredOn:
                        state = BluetoothAdapterState.PoweredOn;
                        break;
                }

                // Each subscriber stores the new state before its event is raised, so the stored
                // value is already current when handlers run.
                ExecuteForSubcribers(service =>
                {
                    if (service != null)
                    {
                        service._currentAdapterState = state;
                        service.OnBluetoothAdapterStateChanged?.Invoke(this, state);
                    }
                });
            }

            public override void DiscoveredPeripheral(CBCentralManager central, CBPeripheral peripheral, NSDictionary advertisementData, NSNumber RSSI)
            {
                CookingLogging.Log($"[MyCBCentralManagerDelegate.DiscoveredPeripheral] Discovered peripheral {peripheral.Name}, RSSI: {RSSI}, sending to subscribed services ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                // Key built from the peripheral identifier and advertised name; Connect and the
                // other commands look the device up with an equal key.
                var device = new HobDevice(peripheral.Identifier.ToString(), peripheral.Name);
                // The indexer replaces any earlier entry for the same key, so repeated
                // advertisements refresh the peripheral without duplicates but drop characteristic
                // references held by the old entry.
                DiscoveredDevices[device] = new EgoHobPeripheralData
                {
                    Peripheral = peripheral
                };
                ExecuteForSubcribers(service =>
                {
                    // Every subscriber receives every discovery, with the advertisement RSSI
                    // converted to int.
                    service.OnPeripheralDiscovered?.Invoke(this,
                        new BluetoothScanResult
                        {
                            Device = device,
                            RSSI = (int) RSSI,
                        });
                });
            }

            public override void ConnectedPeripheral(CBCentralManager central, CBPeripheral peripheral)
            {
                CookingLogging.Log($"[MyCBCentralManagerDelegate.ConnectedPeripheral] Connected peripheral {peripheral.Name}, sending to subscribed services ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                // Raised on all subscribers, not only the one that called Connect; the HobDevice
                // is rebuilt from identifier and name instead of coming from the cache.
                ExecuteForSubcribers(service => service.OnPeripheralConnected?.Invoke(this,
                    new HobDevice(peripheral.Identifier.ToString(), peripheral.Name)));
            }

            public override void DisconnectedPeripheral(CBCentralManager central, CBPeripheral peripheral, NSError error)
            {
                CookingLogging.Log($"[MyCBCentralManagerDelegate.DisconnectedPeripheral] Central {central.Description} disconnected peripheral {peripheral.Name}, , sending to subscribed services ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                // Same fan-out as ConnectedPeripheral; this also fires after Disconnect's
                // CancelPeripheralConnection completes.
                ExecuteForSubcribers(service => service.OnPeripheralDisconnected?.Invoke(this,
                    new HobDevice(peripheral.Identifier.ToString(), peripheral.Name)));
            }
        }

        protected class EgoHobPeripheralDelegate : CBPeripheralDelegate
        {
            int _notificationCounter;
            readonly List<EgoHobService> _subscribers = new List<EgoHobService>();

            List<EgoHobService> _Subscribers
            {
                get { return _subscribers; }
            }

            /// <summary>
            /// Virtual, so a derived delegate can supply another subscriber set;
            /// ExecuteForSubcribers enumerates through this property.
            /// </summary>
            protected virtual IEnumerable<EgoHobService> Subscribers
            {
                get { return _Subscribers; }
            }

            /// <summary>
            /// Called from Connect; duplicates are kept, so a service subscribed twice gets each
            /// callback twice.
            /// </summary>
            public void Subscribe(EgoHobService service)
            {
                _Subscribers.Add(service);
            }

            public void UnSubscribe(EgoHobService service)
            {
                _Subscribers.Remove(service);
            }

            void ExecuteForSubcribers(Action<EgoHobService> action)
            {
                foreach (var service in Subscribers)
                {
                    action(service);
                }
            }

            public override void DiscoveredService(CBPeripheral peripheral, NSError error)
            {
                CookingLogging.Log($"[MyCBPeripheralDelegate.DiscoveredService] Discovered service on peripheral {peripheral.Name}, sending to subscribed services ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                CookingLogging.Log($"[MyCBPeripheralDelegate.DiscoveredService] Discovered service on peripheral {peripheral.Services.Length} ...", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                // Requests characteristics for every service the peripheral reports, giving one
                // DiscoveredCharacteristic callback per service.
                foreach (var service in peripheral.Services)
                {
                    peripheral.DiscoverCharacteristics(service);
                }
            }

            public override void DiscoveredCharacteristic(CBPeripheral peripheral, CBService service, NSError error)
            {
                // The service id is used only for console output here.
                var cbUuId = service.UUID.GetValueFromCbUuId();
                Console.WriteLine($"DiscoveredCharacteristic for service: {(ServiceIds)cbUuId}");

                var device = new HobDevice(peripheral.Identifier.ToString(), peripheral.Name);
                // Looks the entry up through the outer class's static central delegate, so the
                // peripheral must have been cached during scanning.
                if (_sharedCentralManagerDelegate.DiscoveredDevices.TryGetValue(device, out var data))
                {
                    if (data is EgoHobPeripheralData ePeripheralData)
                    {
                        // Runs once per service, so when both the hob and device-information
                        // services are found, subscribers get OnServicesDiscovered twice.
                        DiscoveredCharacteristic(peripheral, service, ePeripheralData);
                        // Stores the same entry back under the same key.
                        _sharedCentralManagerDelegate.DiscoveredDevices[device] = ePeripheralData;
                    }
                }
                else
                {
                    CookingLogging.Log("Device not found.", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
                }
            }

            public override void UpdatedCharacterteristicValue(CBPeripheral peripheral, CBCharacteristic characteristic, NSError error)
            {
                // The 16-bit characteristic id picks the decoder below; a null value becomes an
                // empty array and then fails that decoder's length check.
                int cbUuId = characteristic.UUID.GetValueFromCbUuId();
                string logMessage = $"UpdatedCharacterteristicValue: {(CharacteristicIds) cbUuId}\n";
                Console.WriteLine(logMessage);

                // Notifications enabled by SubscribeToConnectedDevice land here and are only
                // logged at debug level.
                if (cbUuId == (int)CharacteristicIds.CooktopStatusMessages)
                {
                    CookingLogging.Log($"{logMessage}Status message received", CookingLogging.LoggingCategories.Connection, LogSeverity.Debug);
                }
                else if (cbUuId == (int)CharacteristicIds.CooktopHobConfiguration)
                {
                    byte[] value = characteristic.Value?.ToArray() ?? new byte[0];
                    // Needs bytes 4 to 6; shorter payloads are logged as errors and dropped
                    // without an event.
                    if (value.Length < 7)
                    {
                        CookingLogging.Log($"{logMessage}Unexpected length {value.Length}", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
                        return;
                    }

                    // Example: a 7-byte payload ending 0x0A, 0x3C, 0x01 gives EcoTimeStamp 10,
                    // ScreenSaverInactivity 60 and VoltageLow 1; bytes 0 to 3 are not read.
                    HobConfigPart htc = new HobConfigPart();
                    htc.EcoTimeStamp = value[4];
                    htc.ScreenSaverInactivity = value[5];
                    htc.VoltageLow = value[6];
                    CookingLogging.Log($"{logMessage}HobTC: {htc.EcoTimeStamp} eco, {htc.ScreenSaverInactivity} screenSaver, {htc.VoltageLow} voltageLow", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);

                    // Each subscriber's dictionary entry is replaced, not merged, and its Hob must
                    // already be set or this throws NullReferenceException.
                    ExecuteForSubcribers(service =>
                    {
                        service.Hob.Characteristics[CharacteristicIds.CooktopHobConfiguration] =
                            new Dictionary<string, object>
                            {
                                {nameof(HobConfigPart.EcoTimeStamp), htc.EcoTimeStamp},
                                {nameof(HobConfigPart.ScreenSaverInactivity), htc.ScreenSaverInactivity},
                                {nameof(HobConfigPart.VoltageLow), htc.VoltageLow},
                            };
                        // The event's Value is the dictionary just stored, keyed by HobConfigPart
                        // property names.
                        service.OnCharacteristicUpdated?.Invoke(this,
                            new CharacteristicUpdatedEventArgs
                            {
                                Device = service.Hob,
                                Characteristic = CharacteristicIds.CooktopHobConfiguration,
                                Value = service.Hob.Characteristics[CharacteristicIds.CooktopHobConfiguration],
                            });
                    });
                }
                else if (cbUuId == (int)CharacteristicIds.CooktopHobStatus)
                {
                    byte[] value = characteristic.Value?.ToArray() ?? new byte[0];
                    // Needs indexes up to 9; bytes 5 and 8 are not read by this decoder.
                    if (value.Length < 10)
                    {
                        CookingLogging.Log($"{logMessage}Unexpected length {value.Length}", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
                        return;
                    }

                    // Example: a payload starting 1, 2, 0, 30, 12 gives Status 1,
                    // HobOperativeStatus 2, RelayStatus 0, CountdownMaximumTime 30 and
                    // CountdownRemainingTime 12.
                    HobStatusPart htc = new HobStatusPart();
                    htc.Status = value[0];
                    htc.HobOperativeStatus = value[1];
                    htc.RelayStatus = value[2];
                    htc.CountdownMaximumTime = value[3];
                    htc.CountdownRemainingTime = value[4];
                    htc.VoltageFilter = value[6];
                    htc.VoltageRaw = value[7];
                    htc.CurrentRaw = value[9];
                    CookingLogging.Log($"{logMessage}HobTS: {htc.Status} , {htc.HobOperativeStatus}, {htc.RelayStatus}", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);

                    ExecuteForSubcribers(service =>
                    {
                        // Overwrites the previous status snapshot on every subscriber before
                        // raising OnCharacteristicUpdated.
                        service.Hob.Characteristics[CharacteristicIds.CooktopHobStatus] =
                            new Dictionary<string, object>
                            {
                                {nameof(HobStatusPart.Status), htc.Status},
                                {nameof(HobStatusPart.HobOperativeStatus), htc.HobOperativeStatus},
                                {nameof(HobStatusPart.RelayStatus), htc.RelayStatus},
                                {nameof(HobStatusPart.CountdownMaximumTime), htc.CountdownMaximumTime},
                                {nameof(HobStatusPart.CountdownRemainingTime), htc.CountdownRemainingTime},
                                {nameof(HobStatusPart.VoltageFilter), htc.VoltageFilter},
                                {nameof(HobStatusPart.VoltageRaw), htc.VoltageRaw},
                                {nameof(HobStatusPart.CurrentRaw), htc.CurrentRaw},
                            };
                        service.OnCharacteristicUpdated?.Invoke(this,
                            new CharacteristicUpdatedEventArgs
                            {
                                Device = service.Hob,
                                Characteristic = CharacteristicIds.CooktopHobStatus,
                                Value = service.Hob.Characteristics[CharacteristicIds.CooktopHobStatus],
                            });
                    });
                }
                else if (cbUuId == (int)CharacteristicIds.CooktopCharacteristicCurve)
                {
                }
                else if (cbUuId == (int)CharacteristicIds.ControlAreaStatus)
                {
                    byte[] value = characteristic.Value?.ToArray() ?? new byte[0];
                    // Needs index 5; bytes 2 and 4 are not read.
                    if (value.Length < 6)
                    {
                        CookingLogging.Log($"{logMessage}Unexpected length {value.Length}", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
                        return;
                    }

                    ControlAreaStatusPart cas = new ControlAreaStatusPart();
                    // Byte 0 is cast straight to CookWellAreaId without a range check, so unknown
                    // ids pass through as plain numeric enum values.
                    cas.Id = (CookWellAreaId)value[0];
                    cas.Status = value[1];
                    cas.VoltageRaw = value[3];
                    cas.CurrentRaw = value[5];
                    CookingLogging.Log($"{logMessage}ControlAreaStatus: {cas.Id}, {cas.Status}, {cas.Voltage}", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);

                    ExecuteForSubcribers(service =>
                    {
                        // Each subscriber keeps one area snapshot; a reply for another area
                        // replaces it, so listeners should use the Id entry to tell areas apart.
                        service.Hob.Characteristics[CharacteristicIds.ControlAreaStatus] =
                            new Dictionary<string, object>
                            {
                                {nameof(ControlAreaStatusPart.Id), cas.Id},
                                {nameof(ControlAreaStatusPart.Status), cas.Status},
                                {nameof(ControlAreaStatusPart.VoltageRaw), cas.VoltageRaw},
                                {nameof(ControlAreaStatusPart.CurrentRaw), cas.CurrentRaw},
                            };
                        service.OnCharacteristicUpdated?.Invoke(this,
                            new CharacteristicUpdatedEventArgs
                            {
                                Device = service.Hob,
                                Characteristic = CharacteristicIds.ControlAreaStatus,
                                Value = service.Hob.Characteristics[CharacteristicIds.ControlAreaStatus],
                            });
                    });
                }
                else if (cbUuId == (int)CharacteristicIds.ControlAreaConfiguration)
                {
                    byte[] value = characteristic.Value?.ToArray() ?? new byte[0];
                    // Needs index 4; byte 2 is not read.
                    if (value.Length < 5)
                    {
                        CookingLogging.Log($"{logMessage}Unexpected length {value.Length}", CookingLogging.LoggingCategories.Connection, LogSeverity.Error);
                        return;
                    }

                    ControlAreaConfigurationPart cac = new ControlAreaConfigurationPart();
                    cac.Id = (CookWellAreaId)value[0];
                    // Bytes 0 and 1 are cast to enums unchecked; example: payload 2, 1, 0, 120, 3
                    // gives Id 2, Type 1, MaximumTimeInSeconds 120 and PowerRegulationType 3.
                    cac.Type = (PotDetectionType)value[1];
                    cac.MaximumTimeInSeconds = value[3];
                    cac.PowerRegulationType = value[4];
                    CookingLogging.Log($"{logMessage}ControlAreaConfiguration: {cac.Id},  {cac.Type}, {cac.MaximumTimeInSeconds}", CookingLogging.LoggingCategories.Connection, LogSeverity.Info);
                    ExecuteForSubcribers(service =>
                    {
                        // Replaces the configuration snapshot in each subscriber's Hob and raises
                        // the update with that same dictionary.
                        service.Hob.Characteristics[CharacteristicIds.ControlAreaConfiguration] =
                            new Dictionary<string, object>
                            {
                                {nameof(ControlAreaConfigurationPart.Id), cac.Id},
                                {nameof(ControlAreaConfigurationPart.Type), cac.Type},
                                {nameof(ControlAreaConfigurationPart.MaximumTimeInSeconds), cac.MaximumTimeInSeconds},
                                {nameof(ControlAreaConfigurationPart.PowerRegulationType), cac.PowerRegulationType},
                            };
                        service.OnCharacteristicUpdated?.Invoke(this,
                            new CharacteristicUpdatedEventArgs
                            {
                                Device = service.Hob,
                                Characteristic = CharacteristicIds.ControlAreaConfiguration,
                                Value = service.Hob.Characteristics[CharacteristicIds.ControlAreaConfiguration],
                            });
                    });
                }
                else
                {
                    // Any other characteristic is logged at debug level and not forwarded to
                    // subscribers.
                    CookingLogging.Log($"{logMessage}Not parsed", CookingLogging.LoggingCategories.Connection, LogSeverity.Debug);
                }
            }

            public override void WroteCharacteristicValue(CBPeripheral peripheral, CBCharacteristic characteristic, NSError error)
            {
                // Only logs the finished write; ReadAreaStatus and ReadAreaConfiguration issue
                // their reads without waiting for this callback.
                int cbUuId = characteristic.UUID.GetValueFromCbUuId();
                Console.WriteLine($"WroteCharacteristicValue: {(CharacteristicIds)cbUuId}");
            }

            public override void RssiRead(CBPeripheral peripheral, NSNumber rssi, NSError error)
            {
                // Sends the RSSI to every subscriber of this delegate, naming the device with a
                // rebuilt HobDevice.
                ExecuteForSubcribers(service =>
                    service.OnRssiRead?.Invoke(this, new RssiReadEventArgs
                    {
                        Device = new HobDevice(peripheral.Identifier.ToString(), peripheral.Name),
                        Rssi = (int)rssi
                    }));
            }

            void DiscoveredCharacteristic(CBPeripheral peripheral, CBService service, EgoHobPeripheralData peripheralData)
            {
                // Overwritten on each call, so with several services it holds whichever service
                // was processed last.
                peripheralData.Service = service;
                // Only the four characteristics in the switch are stored; every other one is only
                // written to the console.
                foreach (var characteristic in service.Characteristics)
                {
                    int cbUuId = characteristic.UUID.GetValueFromCbUuId();
                    string logMessage = $"DiscoveredCharacteristic : {(CharacteristicIds)cbUuId}\n";
                    Console.WriteLine(logMessage);

                    // The case labels are ushort constants compared against the int id.
                    switch (characteristic.UUID.GetValueFromCbUuId())
                    {
                        case (ushort)CharacteristicIds.CooktopHobConfiguration:
                            peripheralData.CooktopHobConfigurationCharacteristic = characteristic;
                            break;

                        case (ushort)CharacteristicIds.CooktopHobStatus:
                            peripheralData.CooktopHobStatusCharacteristic = characteristic;
                            break;

                        case (ushort)CharacteristicIds.ControlAreaConfiguration:
                            peripheralData.ControlAreaConfigurationCharacteristic = characteristic;
                            break;

                        case (ushort)CharacteristicIds.ControlAreaStatus:
                            peripheralData.ControlAreaStatusCharacteristic = characteristic;
                            break;
                    }
                }

                var device = new HobDevice(peripheral.Identifier.ToString(), peripheral.Name);
                // Every subscriber's Hob is replaced by a new HobDevice instance, so values stored
                // on the previous instance are no longer reached through Hob; OnServicesDiscovered
                // then fires.
                ExecuteForSubcribers(service =>
                {
                    service.Hob = device;
                    service.OnServicesDiscovered?.Invoke(this, device);
                });
            }
        }
    }
}
