/*
 * Platform side that BluetoothManager drives. Initialize gives the service a manager, whose public
 * callback methods take the service as their first argument.
 */
using System;
using BrileRia.Model;

namespace BrileRia.Communication {
    public interface IBluetoothService : IDisposable {
		void Initialize(BluetoothManager bluetoothManager);

		void StartScanning();
		void StopScanning();

		bool IsScanning { get; }
		/// <summary>
		/// Reported with the manager's own adapter State values.
		/// </summary>
		BluetoothManager.State CurrentHostState { get; }

		void ConnectToDevice(IBluetoothDevice device);
		void DiscoverServices(IBluetoothDevice device);
		void DisconnectDevice(IBluetoothDevice device);
		void ReadRssi(IBluetoothDevice device);

		bool SupportsEnableBluetoothPrompt { get; }
        void EnableBluetoothPrompt();
    }
}
