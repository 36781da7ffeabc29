namespace BrileRia.Storage
{
    using GalaSoft.MvvmLight;
    using BrileRia.Communication.BluetoothManager;
    using BrileRia.Model;
    using Newtonsoft.Json;

    /// <summary>
    /// The point here is to make sure we are serializing exactly what we need to.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class BluetoothDevice : ObservableObject, IBluetoothDevice
    {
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

        public object PeripheralObject { set => _peripheralObject = value; }

        [JsonProperty("peripheral_name")]
        public string PeripheralName { set => _name = value; }

        [JsonProperty("peripheral_identifier")]
        public string PeripheralIdentifier { set => _peripheralIdentifier = value; }

        [JsonProperty("deleted")]
        public bool Deleted { set => _deleted = value; }

        public int Rssi { set => _rssi = value; }

        public Reception Reception => new Reception(_rssi);

        public PeripheralState State { set => _state = value; }

        public bool AutoReconnect { set => _autoReconnect = value; }

        public string ModelNumber { set => _modelNumber = value; }

        public byte[] ManufacturerData { set => _manufacturerData = value; }

        public bool Connectable { set => _connectable = value; }
    }
}
