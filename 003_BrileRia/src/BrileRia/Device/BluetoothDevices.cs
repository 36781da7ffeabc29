using System.Collections.Generic;
using System.Linq;
using BrileRia.Storage;

namespace BrileRia.Device
{
    /// <summary>
    /// The known Bluetooth devices, one entry per <see cref="DeviceId"/>, as the scan list shows them.
    /// </summary>
    public sealed class BluetoothDevices
    {
        static BluetoothDevices _instance;

        BluetoothDevices()
        {
            Devices = new List<BluetoothDevice>
            {
                new BluetoothDevice { Id = DeviceId.PSA12, Kind = Kind.Cooktop },
            };
        }

        public static BluetoothDevices Instance => _instance ?? (_instance = new BluetoothDevices());

        public List<BluetoothDevice> Devices { get; }
    }
}
