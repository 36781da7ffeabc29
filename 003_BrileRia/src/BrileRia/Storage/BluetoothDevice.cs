/*
 * Keeps what is known about one Bluetooth peripheral from scanning and connecting: its identifier,
 * name, signal strength, state, advertised manufacturer data and services, and the display state
 * of its scan-list entry. JSON serialization is opt-in, so the serializer considers only the three
 * members marked with JsonProperty. Expanded and SetState raise property-changed notifications
 * through ObservableObject, while the other setters write their fields without notifying. The
 * Update overloads refresh the advertised values in one call.
 */
namespace BrileRia.Storage
{
    using GalaSoft.MvvmLight;
    using static BrileRia.Communication.BluetoothManager;
    using System.Collections.Generic;
    using BrileRia.Device;
    using BrileRia.Model;
    using Newtonsoft.Json;

    /// <summary>
    /// The point here is to make sure we are serializing exactly what we need to.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class BluetoothDevice : ObservableObject, IBluetoothDevice
    {
        /// <summary>
        /// Holds the platform peripheral untyped; each Update replaces it.
        /// </summary>
        private object _peripheralObject;
        private string _name;
        private string _peripheralIdentifier;
        private bool _deleted;
        private int _rssi;
        private PeripheralState _state;
        private bool _autoReconnect;
        private string _modelNumber;
        private byte[] _manufacturerData;
        private bool _connectable;

        public object PeripheralObject { get => _peripheralObject; set => _peripheralObject = value; }

        [JsonProperty("peripheral_name")]
        public string PeripheralName { get => _name; set => _name = value; }

        [JsonProperty("peripheral_identifier")]
        public string PeripheralIdentifier { get => _peripheralIdentifier; set => _peripheralIdentifier = value; }

        /// <summary>
        /// Write-only, like AutoReconnect, ModelNumber, ManufacturerData and Connectable below, so
        /// callers can set these values but not read them back.
        /// </summary>
        [JsonProperty("deleted")]
        public bool Deleted { set => _deleted = value; }

        public int Rssi { get => _rssi; set => _rssi = value; }

        public Reception Reception { get; set; }

        /// <summary>
        /// Assigning here raises no change notification; use SetState when bindings must see the
        /// new state.
        /// </summary>
        public PeripheralState State { get => _state; set => _state = value; }

        public bool AutoReconnect { set => _autoReconnect = value; }

        public string ModelNumber { set => _modelNumber = value; }

        public byte[] ManufacturerData { set => _manufacturerData = value; }

        public bool Connectable { set => _connectable = value; }

        private bool _expanded;

        /// <summary>
        /// Which of the known devices this is.
        /// </summary>
        public DeviceId Id { get; set; }

        public Kind Kind { get; set; }

        /// <summary>
        /// True while the device's entry in the scan list is opened.
        /// </summary>
        public bool Expanded { get => _expanded; set => Set(ref _expanded, value); }

        /// <summary>
        /// The company id the manufacturer data starts with (little endian).
        /// </summary>
        public int ManufacturerId => _manufacturerData != null && _manufacturerData.Length >= 2 ? _manufacturerData[0] | (_manufacturerData[1] << 8) : 0;

        /// <summary>
        /// The services the device advertises.
        /// </summary>
        public List<string> ServiceIds { get; set; } = new List<string>();

        public void SetState(PeripheralState state)
        {
            // MvvmLight's Set raises PropertyChanged for State only when the new value differs
            // from the stored one.
            Set(ref _state, state, nameof(State));
        }

        /// <summary>
        /// Sets the identifier as well, then leaves the remaining fields to the shorter overload.
        /// </summary>
        public void Update(string peripheralIdentifier, string peripheralName, int rssi, object peripheralObject, byte[] manufacturerData)
        {
            PeripheralIdentifier = peripheralIdentifier;
            Update(peripheralName, rssi, peripheralObject, manufacturerData);
        }

        public void Update(string peripheralName, int rssi, object peripheralObject, byte[] manufacturerData)
        {
            PeripheralName = peripheralName;
            Rssi = rssi;
            PeripheralObject = peripheralObject;
            // A null or one-byte array makes ManufacturerId 0, and the bytes {0x4C, 0x00} give
            // 0x4C | (0x00 << 8) = 76.
            ManufacturerData = manufacturerData;
        }
    }
}
