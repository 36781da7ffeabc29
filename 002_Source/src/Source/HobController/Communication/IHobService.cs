/*
 * Abstracts the Bluetooth layer that talks to hobs, and must be disposed. Apart from
 * GetConnectedDevices and WriteControlAreaChange, every method returns void. Their outcomes
 * therefore have to come back some other way, and the events cover adapter state, discovery,
 * connection, service discovery, characteristic updates and RSSI. Only the control area write can
 * be awaited, and it yields a bool.
 */
namespace HobController.Communication
{
    using HobController.Communication.BluetoothServices;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IHobService : IDisposable
    {
        event EventHandler<BluetoothAdapterState> OnBluetoothAdapterStateChanged;

        event EventHandler<BluetoothScanResult> OnPeripheralDiscovered;

        event EventHandler<HobDevice> OnPeripheralConnected;

        event EventHandler<HobDevice> OnPeripheralDisconnected;

        event EventHandler<HobDevice> OnServicesDiscovered;

        event EventHandler<CharacteristicUpdatedEventArgs> OnCharacteristicUpdated;

        event EventHandler<RssiReadEventArgs> OnRssiRead;

        /// <summary>
        /// counts the scan batches reported since scanning started
        /// </summary>
        int BatchReportingCounter { get; set; }

        /// <summary>
        /// Scanning is given a list of name prefixes, not single names.
        /// </summary>
        void StartScanning(List<string> deviceNamePrefixes);

        void Connect(HobDevice device);

        void Disconnect(HobDevice device);

        List<HobDevice> GetConnectedDevices();

        void DiscoverServices(HobDevice device);

        void SubscribeToConnectedDevice(HobDevice device);

        void ReadRssi(HobDevice device);

        void ReadHobConfiguration(HobDevice device);

        void ReadHobStatus(HobDevice device);

        void ReadCharacteristicCurve(HobDevice device);

        Task<bool> WriteControlAreaChange(HobDevice device, WriteRequest request);

        /// <summary>
        /// The area is addressed by one byte, matching the one-byte AreaId that ControlAreaStatus
        /// reads at offset 2.
        /// </summary>
        void ReadAreaStatus(HobDevice device, byte areaId);

        void ReadAreaConfiguration(HobDevice device, byte areaId);

        void ReadModelNumber(HobDevice device);

        void ReadSerialNumber(HobDevice device);
    }
}
