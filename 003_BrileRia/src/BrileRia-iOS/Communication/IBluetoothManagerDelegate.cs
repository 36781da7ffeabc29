/*
 * Receives BluetoothManager events. The manager calls these methods through
 * SafeDispatcher.Dispatch and skips them when no delegate is set.
 */
namespace BrileRia.Communication {
    using System.Collections.Generic;
    using Storage;

    public interface IBluetoothManagerDelegate {
		void BluetoothHardwareEnabled(bool enabled);

		void DiscoveredDevice(BluetoothDevice device);
		void DiscoveredDeviceBest(BluetoothDevice device);
		/// <summary>
		/// With batch scanning, this is called once every interval with copies of the new and
		/// stored device lists.
		/// </summary>
		void DiscoveredDevices(List<BluetoothDevice> newDevices, List<BluetoothDevice> storedDevices);

		void Connected(BluetoothDevice device);
		void ServiceDiscoveryFinished(BluetoothDevice device);
		void Disconnected(BluetoothDevice device);

		void NewRssi(BluetoothDevice device, int rssi);
	}
}
