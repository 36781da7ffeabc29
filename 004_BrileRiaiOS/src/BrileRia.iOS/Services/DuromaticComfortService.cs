/*
 * Finds, connects to and talks to hob peripherals over Bluetooth LE through a CoreBluetooth
 * central manager, using the base BluetoothService for the shared Peripherals map, events and
 * connecting. Each advertisement is parsed for a six-byte address, stored as a fresh record keyed
 * by peripheral identifier, and triggers a connect when that address is in the search filter.
 * After connecting, discovery runs in stages: services, then the thermometer and sleep
 * characteristics, then thermometer notifications, whose updates become readings. Initialize must
 * run before StartScanning, because it creates the central manager and both delegates.
 */
using BrileRia.Communication.DuromaticComfort;
using BrileRia.Communication;
using BrileRia.iOS.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CoreBluetooth;
using Foundation;
using BrileRia.Model;

namespace BrileRia.iOS.Services
{
    public class DuromaticComfortService : BluetoothService, IDuromaticComfortService
    {
        private CBCentralManager _centralManager;
        private DuromaticComfortCentralManagerDelegate _centralManagerDelegate;
        private DuromaticComfortPeripheralDelegate _peripheralDelegate;
        /// <summary>
        /// Together with EarlyDisconnectUponSleepMs this sets the delay SleepDevice waits before it
        /// cancels the connection: 3000 - 2000 = 1000 ms.
        /// </summary>
        private const int MaxSleepWaitTimeMs = 3000;
        private const int EarlyDisconnectUponSleepMs = 2000;  // Disconnect from the hob 2s before the sleep wait time ends - because the hob can't reconnect anyway while in sleep modus
        /// <summary>
        /// Nothing in this class sets it back to false, so only the first StartScanning call does
        /// any work.
        /// </summary>
        private bool _alreadyStartScanning = false;


        /// <summary>
        /// These overrides hand the fields to the base class; they stay null until Initialize has
        /// run.
        /// </summary>
        protected override CBCentralManager CentralManager
        {
            get { return this._centralManager; }
        }

        protected override BasePeripheralDelegate PeripheralDelegate
        {
            get { return this._peripheralDelegate; }
        }

        protected override BaseCentralManagerDelegate CentralManagerDelegate
        {
            get { return this._centralManagerDelegate; }
        }

        /// <summary>
        /// Initializes the hob service by creating the delegates and the central manager
        /// </summary>
        public override void Initialize(BluetoothManager manager)
        {
            base.Initialize(manager);
            // The delegates are created before the central manager, because the constructor below
            // reads CentralManagerDelegate; in the other order it would receive null. The null
            // queue makes CoreBluetooth deliver delegate calls on the main queue.
            _centralManagerDelegate = new DuromaticComfortCentralManagerDelegate(this);
            _peripheralDelegate = new DuromaticComfortPeripheralDelegate(this);
            _centralManager = new CBCentralManager(CentralManagerDelegate, null);
        }

        public override void StartScanning()
        {
            if (_alreadyStartScanning)
            {
                return;
            }

            base.StartScanning();
            // The flag is set before the state is checked, so it stays set whichever branch below
            // runs.
            _alreadyStartScanning = true;

            // we might have a timing problem for initializing, so we should check state of centralemanager.            
            var state = this._centralManager.State;

            // Only PoweredOff reports an error event (with no device and the Off code) and only
            // PoweredOn starts a scan; the other states do nothing here.
            switch (state)
            {
                case CBCentralManagerState.Resetting:
                    break;
                case CBCentralManagerState.Unsupported:
                    break;
                case CBCentralManagerState.Unauthorized:                    
                    break;
                case CBCentralManagerState.PoweredOff:
                    OnDeviceStatusChangedEvent(new BluetoothDeviceStatusChangedEventArgs(null, BluetoothServiceErrorCodes.Off));
                    break;
                case CBCentralManagerState.PoweredOn:
                    // A null service list scans for every peripheral. AllowDuplicatesKey reports
                    // each advertisement again, so DiscoveredPeripheral runs repeatedly for the
                    // same hob and sees fresh advertisement data.
                    this._centralManager.ScanForPeripherals(null, new PeripheralScanningOptions { AllowDuplicatesKey = true });
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Disconnects a peripheral
        /// </summary>
        /// <param name="device">Device that will be disconnected</param>
        public override void DisconnectDevice(IBluetoothDevice device)
        {

            // Devices that are already down, going down or bonding are left alone.
            if (device.Status == BluetoothDeviceStatus.Disconnected
                || device.Status == BluetoothDeviceStatus.Bonding
                || device.Status == BluetoothDeviceStatus.Disconnecting)
            {
                return;
            }

            // For an unknown identifier TryGetValue leaves peripheralData null, and nothing is
            // cancelled.
            Peripherals.TryGetValue(device.Identifier, out var peripheralData);
            if (peripheralData != null)
            {
                _centralManager.CancelPeripheralConnection(peripheralData.Peripheral);
            }
        }

        /// <summary>
        /// Sleeps a device
        /// </summary>
        /// <param name="device">Device to put to sleep</param>
        public void SleepDevice(IBluetoothDevice device)
        {
            Peripherals.TryGetValue(device.Identifier, out var peripheralData);

            // Sleep needs the hob-specific record, since only that type holds SleepCharacteristic;
            // disconnected or unknown devices are skipped.
            if (!(peripheralData is DuromaticComfortPeripheralData duromaticPeripheralData) || device.Status == BluetoothDeviceStatus.Disconnected)
            {
                return;
            }

            var peripheral = peripheralData.Peripheral;
            // The timer starts before the sleep command is written and runs on the thread pool.
            // After 1000 ms it cancels the connection unless the device already reports
            // Disconnected.
            Task.Run(async () =>
            {
                await Task.Delay(MaxSleepWaitTimeMs - EarlyDisconnectUponSleepMs);
                if (device.Status != BluetoothDeviceStatus.Disconnected)
                {
                    _centralManager.CancelPeripheralConnection(peripheral);
                }
            });
            // Send Sleep command
            peripheral.WriteValue(NSData.FromArray(new[] { DuromaticComfortManager.SleepCharacteristicWriteValue }), duromaticPeripheralData.SleepCharacteristic, CBCharacteristicWriteType.WithResponse);
        }

        public void EnableTemperatureReadings(IBluetoothDevice device, bool enable)
        {
            Peripherals.TryGetValue(device.Identifier, out var peripheralData);
            // Switches thermometer notifications on or off, but only for a connected device with a
            // hob record; otherwise the call does nothing.
            if (peripheralData is DuromaticComfortPeripheralData duromaticPeripheralData && device.Status == BluetoothDeviceStatus.Connected)
            {
                peripheralData.Peripheral.SetNotifyValue(enable, duromaticPeripheralData.ThermometerCharacteristic);
            }
        }

        /// <summary>
        /// Class that implements the peripheral delegates to connect to services and set indications
        /// </summary>
        protected class DuromaticComfortPeripheralDelegate : BasePeripheralDelegate
        {
            #region Public Methods

            /// <summary>
            /// Discovered a peripheral service
            /// </summary>
            /// <param name="peripheral">Peripheral that contained services</param>
            /// <param name="error">Error discovering the services</param>
            public override void DiscoveredService(CBPeripheral peripheral, NSError error)
            {
                // On error, characteristic discovery is never requested, so the later steps for
                // this connection do not run.
                if (error != null)
                {
                    Console.WriteLine("Error discovering service: {0}", error.Description);
                    return;
                }
                Console.WriteLine($"DuromaticComfortService.PeripheralDelegate.DiscoveredService( Hob: {peripheral.Name} )");

                var comfortPeripheralData = _service.Peripherals[peripheral.Identifier] as DuromaticComfortPeripheralData;
                var thermometerServiceFound = false;
                var sleepServiceFound = false;

                // Each service is matched against the two known UUIDs, and the loop stops once
                // both have been seen.
                foreach (var service in peripheral.Services)
                {
                    Console.WriteLine($"Hob {peripheral.Name}: found service {service.UUID}");
                    if (service.UUID.Equals(CBUUID.FromString(BoiliRegulationProtocol.UuidThermometerService1)))
                    {
                        comfortPeripheralData.ThermometerService = service;
                        thermometerServiceFound = true;
                    }
                    if (service.UUID.Equals(CBUUID.FromString(BoiliRegulationProtocol.UuidSleepService)))
                    {
                        comfortPeripheralData.SleepService = service;
                        sleepServiceFound = true;
                    }

                    if (thermometerServiceFound && sleepServiceFound)
                    {
                        break;
                    }

                }

                // A null list asks for every characteristic. Each request completes in its own
                // DiscoveredCharacteristic call for that service.
                peripheral.DiscoverCharacteristics(null, comfortPeripheralData.ThermometerService);
                peripheral.DiscoverCharacteristics(null, comfortPeripheralData.SleepService);
            }

            /// <summary>
            /// Discovered a services characteristic
            /// </summary>
            /// <param name="peripheral">Peripheral that contained services</param>
            /// <param name="service">Service that contains the characteristic</param>
            /// <param name="error">Error discovering characteristics</param>
            public override void DiscoveredCharacteristic(CBPeripheral peripheral, CBService service, NSError error)
            {
                if (error != null)
                {
                    Console.WriteLine("Error discovering service: {0}", error.Description);
                    return;
                }

                var comfortPeripheralData = _service.Peripherals[peripheral.Identifier] as DuromaticComfortPeripheralData;
                var thermometerCharacteristicFound = false;
                var sleepCharacteristicFound = false;
                // These are reference comparisons with the stored services, so each callback looks
                // only for the characteristic that belongs to its own service.
                bool isThermometerService = service == comfortPeripheralData.ThermometerService;
                bool isSleepService = service == comfortPeripheralData.SleepService;

                Console.WriteLine($"Characteristics of the services has been discovered db{peripheral.Name}");
                foreach (var chara in service.Characteristics)
                {
                    Console.WriteLine($"Characteristics: {chara.UUID}");
                    if (isThermometerService && chara.UUID.Equals(CBUUID.FromString(BoiliRegulationProtocol.UuidIndicationCharacteristic)))
                    {
                        comfortPeripheralData.ThermometerCharacteristic = chara;
                        thermometerCharacteristicFound = true;
                    }
                    else if (isSleepService && chara.UUID.Equals(CBUUID.FromString(BoiliRegulationProtocol.UuidSleepCharacteristic)))
                    {
                        comfortPeripheralData.SleepCharacteristic = chara;
                        sleepCharacteristicFound = true;
                    }
                    if (thermometerCharacteristicFound && sleepCharacteristicFound)
                    {
                        break;
                    }
                }

                // This runs after each characteristic callback, including the one for the sleep
                // service, and subscribes to whatever thermometer characteristic has been stored
                // by then.
                peripheral.SetNotifyValue(true, comfortPeripheralData.ThermometerCharacteristic);
            }

            /// <summary>
            /// Characteristic has been updated to have a new value
            /// </summary>
            public override void UpdatedCharacterteristicValue(CBPeripheral peripheral, CBCharacteristic characteristic, NSError error)
            {
                var comfortPeripheralData = _service.Peripherals[peripheral.Identifier] as DuromaticComfortPeripheralData;
                var identifier = peripheral.Identifier.AsString();
                System.Diagnostics.Debug.WriteLine($"DuromaticComfortPeripheralDelegateUpdatedCharacterteristicValue(db{identifier}");

                IBluetoothReading reading = null;
                // Only thermometer updates become readings. Sleep characteristic updates return at
                // once, and any other characteristic leaves reading null, so nothing is forwarded.
                if (characteristic.Equals(comfortPeripheralData.ThermometerCharacteristic))
                {
                    // ProcessIndication in the base delegate builds the reading; a null result is
                    // dropped at the check below.
                    reading = ProcessIndication(identifier, characteristic, error);
                }
                else if (characteristic.Equals(comfortPeripheralData.SleepCharacteristic))
                {
                    return;
                }
                if (reading != null)
                {
                    _service.ProcessReadingEvent(peripheral.Identifier.AsString(), reading);
                }
            }
            #endregion
        }

        #region Central Manager Delegate Class

        /// <summary>
        /// Implementation for the central manager delegate
        /// </summary>
        protected class DuromaticComfortCentralManagerDelegate : BaseCentralManagerDelegate
        {
            #region Public Methods

            /// <summary>
            /// Discovered a peripheral
            /// </summary>
            /// <param name="central">Central</param>
            /// <param name="peripheral">Peripheral</param>
            /// <param name="advertisementData">Advertisement data</param>
            /// <param name="RSSI">Received signal strength indication </param>
            public override void DiscoveredPeripheral(CBCentralManager central, CBPeripheral peripheral, NSDictionary advertisementData, NSNumber RSSI)
            {
                // Unnamed peripherals are ignored before any parsing.
                if (peripheral?.Name == null)
                    return;


                // Advertisement entries are taken by position in the Values array: at least three
                // are needed, index 0 must be an NSString local name and index 2 must be NSData.
                var advertisementValues = advertisementData?.Values as NSObject[];
                if (advertisementValues == null || advertisementValues.Length < 3)
                    return;

                var localName = advertisementValues[0] as NSString; // Get Localname , which is localname.ToString()
                var advIndicationValue = advertisementValues[2] as NSData; // Advertisment indication received alwys after 1sec, is valid 3sec
                if (localName == null || advIndicationValue == null)
                    return;

                var name = localName.ToString();


                byte[] advIndicationByte = advIndicationValue.ToArray();
                // Until a limiter run is found below, the address falls back to the hex string of
                // the whole indication payload.
                var macInHex = advIndicationByte.ByteArrayToString();

                var advPacketLimiterPosition = 6;
                var adv_packet_limiter = BoiliRegulationProtocol.AdvertismentPacketLimiter.ToBytes();
                var advIndicationPacketLength = BoiliRegulationProtocol.AdvertismentPacketLength;
                // The scan runs only if the payload has at least AdvertismentPacketLength bytes
                // and the limiter has more than six bytes. Only the first AdvertismentPacketLength
                // bytes are examined.
                var isPacketComplete = advIndicationByte.Length >= advIndicationPacketLength
                    && adv_packet_limiter != null && adv_packet_limiter.Length > 6;

                // The scan walks backwards from index length-1 and matches the limiter from index
                // 6 down to 1. A mismatch restarts at index 6, and limiter[0] is never compared,
                // so a run is complete after six consecutive matches.
                for (int i = 0; isPacketComplete && i < advIndicationPacketLength; i++)
                {
                    if (advIndicationByte[advIndicationPacketLength - 1 - i] == adv_packet_limiter[advPacketLimiterPosition])
                    {
                        advPacketLimiterPosition--;
                    }
                    else
                    {
                        advPacketLimiterPosition = 6;
                    }

                    if (advPacketLimiterPosition == 0)
                    {
                        // If fewer than six bytes lie before the matched run, the loop ends and
                        // the fallback address is kept.
                        if (advIndicationPacketLength - 1 - i - 6 < 0)
                        {
                            break;
                        }

                        // The six bytes just before the run form the address. Example: with length
                        // 20 and the run completing at i = 5, the run covers indices 14..19, and
                        // bytes 8..13 are taken.
                        var advertismentByteArray = new byte[]{advIndicationByte[advIndicationPacketLength - 1 - i - 6],
                        advIndicationByte[advIndicationPacketLength - i - 6],
                        advIndicationByte[advIndicationPacketLength - i - 5],
                        advIndicationByte[advIndicationPacketLength - i - 4],
                        advIndicationByte[advIndicationPacketLength - i - 3],
                        advIndicationByte[advIndicationPacketLength - i - 2]};

                        macInHex = advertismentByteArray.ByteArrayToString();
                        break;
                    }
                }

                // The discovery event is raised before the record is stored below.
                OnDeviceDiscoveredEvent(name, peripheral.Identifier.AsString(), RSSI.Int32Value, macInHex);

                var boilRegPeripheral = this._service as DuromaticComfortService;

                // A new record is built on every advertisement with all flags false. Anything
                // stored earlier under this identifier, including discovered services and
                // characteristics, is replaced at the assignment below.
                var peripheralData = new DuromaticComfortPeripheralData()
                {
                    Peripheral = peripheral,
                    Manager = central,
                    MacAddress = macInHex,
                    Name = name,
                    RSSI = RSSI.Int32Value,
                    IsReading = false,
                    IsFahrenheit = false,
                    IsChangingUnits = false,
                    IsInDuromaticMode = false
                };

                // Removes every entry whose address equals the new one, including one under this
                // same identifier, so one address maps to a single record. Iterating over a ToList
                // copy allows removal during the loop.
                foreach (var devicesInDBKey in boilRegPeripheral.Peripherals.Keys.ToList())
                {
                    var peripheralDataInDatabase = boilRegPeripheral.Peripherals[devicesInDBKey] as DuromaticComfortPeripheralData;
                    if (peripheralDataInDatabase != null && (peripheralDataInDatabase.MacAddress == macInHex))
                    {
                        System.Diagnostics.Debug.WriteLine($"REMOVING_{peripheralDataInDatabase.Name} with id {devicesInDBKey}");
                        boilRegPeripheral.Peripherals.Remove(devicesInDBKey);
                    }
                }


                this._service.Peripherals[peripheral.Identifier] = peripheralData;
                System.Diagnostics.Debug.WriteLine($"Discovered_{name} with id {peripheral.Identifier}");

                // Check if the MAC address of the last discovered advertising packet is searched for - then start connect
                if (
                    _service._searchFilterMacAdresses.Contains(macInHex)
                    )
                {
                    // Scanning stops before connecting, so advertisements from all devices stop
                    // arriving here once a filtered address is found.
                    central.StopScan();

                    _service.Connect(peripheralData.Peripheral.Identifier.AsString());
                    return;

                }
            }

            public override void ConnectedPeripheral(CBCentralManager central, CBPeripheral peripheral)
            {
                // With no filter, every service is discovered, and the result arrives in
                // DiscoveredService.
                peripheral.DiscoverServices();
            }
            #endregion
        }

        #endregion

        #region Peripheral Data Class

        /// <summary>
        /// Stores peripheral and services 
        /// </summary>
        protected class DuromaticComfortPeripheralData : PeripheralData
        {
            #region Private Attributes

            /// <summary>
            /// The `new` properties below hide any same-named members of PeripheralData. Code
            /// reaches these values only through this type, which is why the delegates cast with
            /// `as DuromaticComfortPeripheralData`.
            /// </summary>
            private CBService _thermometerService;
            private CBService _sleepService;
            private CBCharacteristic _thermometerCharacterisitc;
            private CBCharacteristic _sleepCharacterisitc;

            #endregion

            #region Public Properties
            public new CBService ThermometerService { get => _thermometerService; set => _thermometerService = value; }
            public new CBService SleepService { get => _sleepService; set => _sleepService = value; }
            public new CBCharacteristic ThermometerCharacteristic { get => _thermometerCharacterisitc; set => _thermometerCharacterisitc = value; }
            public new CBCharacteristic SleepCharacteristic { get => _sleepCharacterisitc; set => _sleepCharacterisitc = value; }
            #endregion
        }
        #endregion
    }
}
