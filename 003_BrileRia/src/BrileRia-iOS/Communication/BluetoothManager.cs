/*
 * Tracks Bluetooth LE peripherals reported by a platform IBluetoothService and forwards discovery,
 * connection, RSSI and adapter-power events to an IBluetoothManagerDelegate through
 * SafeDispatcher. A subclass calls Initialize with its delegate and service, supplies CreateDevice
 * and the BluetoothDevices list, and the service then drives the public callback methods.
 * Discovered peripherals sit in a dictionary keyed by identifier, and with batch scanning on,
 * StartScanning starts a loop that reports snapshots every 5000 ms. Connect, DeviceConnected,
 * ServicesDiscovered and DeviceDisconnected move a device through Connecting,
 * ConnectedServiceDiscovery, Connected and Disconnected.
 */
namespace BrileRia.Communication {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using Helpers;
	using Storage;

	public abstract partial class BluetoothManager : IDisposable {
		/// <summary>
		/// Appending this to an 8-digit short id gives the full 128-bit Bluetooth base UUID form,
		/// as in ClientCharacteristicConfigurationUuid, which is "00002902" plus this suffix.
		/// </summary>
		public const string BluetoothLongUUIDSuffix = "-0000-1000-8000-00805f9b34fb";
		/// <summary>
		/// In dBm; the same value as ReceptionThresholds.Moderate.
		/// </summary>
		public const int MinRssiToConnect = -85;
		/// <summary>
		/// 24-hour time with milliseconds, used by CurrentTimeString.
		/// </summary>
		protected const string CommonDateTimeFormat = "HH:mm:ss.fff";

		/// <summary>
		/// The standard Client Characteristic Configuration descriptor, which is written to turn
		/// notifications or indications on or off for a characteristic.
		/// </summary>
		public const string ClientCharacteristicConfigurationUuid = "00002902-0000-1000-8000-00805f9b34fb";

		private IBluetoothService _bluetoothService;
		private IBluetoothManagerDelegate _managerDelegate;

		// devices
		private readonly Dictionary<string, BluetoothDevice> _discoveredNewDevices = new Dictionary<string, BluetoothDevice>();
		/// <summary>
		/// Sent to the delegate as the second list of every batch report.
		/// </summary>
		private readonly Dictionary<string, BluetoothDevice> _discoveredStoredDevices = new Dictionary<string, BluetoothDevice>();
		/// <summary>
		/// The set that SetStateOfAllDevices and Dispose act on. It is chosen by the subclass and
		/// is separate from the discovery dictionaries.
		/// </summary>
		protected abstract IEnumerable<BluetoothDevice> BluetoothDevices { get; }

		// token source for backgrounders and timers
		private CancellationTokenSource _cancelToken;

		// scanning
		public abstract List<string> DeviceNamePrefixes { get; }

		/// <summary>
		/// While true, PeripheralDiscovered sends no report of its own, and only
		/// StartBatchReporting reports discoveries.
		/// </summary>
		private readonly bool _enableBatchScanning = true;
		private readonly int _batchScanningDurationMs = 5000;



		#region concrete devices


		/// <summary>
		/// Called by PeripheralDiscovered the first time an identifier is seen. The new instance is
		/// filled by Update before it is stored.
		/// </summary>
		protected abstract BluetoothDevice CreateDevice();

		#endregion



		protected string CurrentTimeString => Utility.GetFormattedCurrentTime(CommonDateTimeFormat);

		protected virtual bool ShowDialogs => true;
		protected virtual int ScanningDurationMs => 2000;



		#region Public Methods

		/// <summary>
		/// Must run before StartScanning, Connect, ReadRssi or Disconnect, which call
		/// _bluetoothService directly. The delegate may be null, because every callback checks it
		/// first.
		/// </summary>
		protected void Initialize(IBluetoothManagerDelegate managerDelegate, IBluetoothService bluetoothService) {
			_managerDelegate = managerDelegate;
			_bluetoothService = bluetoothService;
		}

		/// <summary>
		/// Needs _cancelToken set by StartScanning. Each pass sends the delegate a snapshot of both
		/// dictionaries, then a DiscoveredDevice for every current new device, then waits
		/// _batchScanningDurationMs before the next pass.
		/// </summary>
		async void StartBatchReporting() {
			while (!_cancelToken.IsCancellationRequested) {
				if (_managerDelegate != null) {
					// ToList copies the values, so later discoveries do not change lists already
					// handed to the dispatcher.
					List<BluetoothDevice> newDevices = _discoveredNewDevices.Values.ToList();
					List<BluetoothDevice> storedDevices = _discoveredStoredDevices.Values.ToList();

					SafeDispatcher.Dispatch(() => _managerDelegate.DiscoveredDevices(newDevices, storedDevices));
				}

				if (_managerDelegate != null) {
					foreach (BluetoothDevice device in _discoveredNewDevices.Values) {
						// The foreach variable is new for each iteration, so each dispatched
						// lambda keeps its own device.
						SafeDispatcher.Dispatch(() => _managerDelegate.DiscoveredDevice(device));
					}
				}

				await Task.Delay(_batchScanningDurationMs);
			}
		}
		#endregion

		#region Service Callbacks




		/// <summary>
		/// Repeated advertisements for a known identifier update the stored instance in place, so a
		/// duplicate id never makes a second entry and references held elsewhere stay current.
		/// </summary>
		public void PeripheralDiscovered(IBluetoothService service, string peripheralIdentifier, string peripheralName, object peripheralObject, int rssi, bool connectable, byte[] manufacturerData) {
			if (_discoveredNewDevices.ContainsKey(peripheralIdentifier)) {
				BluetoothDevice device = _discoveredNewDevices[peripheralIdentifier];
				device.Update(peripheralName, rssi, peripheralObject, manufacturerData);
			} else {
				BluetoothDevice device = CreateDevice();
				device.Update(peripheralIdentifier, peripheralName, rssi, peripheralObject, manufacturerData);
				_discoveredNewDevices[peripheralIdentifier] = device;
			}

			if (!_enableBatchScanning && _managerDelegate != null && _discoveredNewDevices.ContainsKey(peripheralIdentifier)) {
				BluetoothDevice device = _discoveredNewDevices[peripheralIdentifier];
				SafeDispatcher.Dispatch(() => _managerDelegate.DiscoveredDevice(device));
			}
		}

		/// <summary>
		/// Keeps the platform object from the service, marks reception Good and leaves the device
		/// in ConnectedServiceDiscovery until ServicesDiscovered runs.
		/// </summary>
		public virtual void DeviceConnected(IBluetoothService service, BluetoothDevice device, object peripheralObject) {
			device.PeripheralObject = peripheralObject;
			device.Reception = Reception.Good;
			device.SetState(PeripheralState.ConnectedServiceDiscovery);

			Debug.WriteLine($"DeviceConnected.{device.PeripheralIdentifier}");

			if (_managerDelegate != null) {
				SafeDispatcher.Dispatch(() => _managerDelegate.Connected(device));
			}
		}

		public virtual void ServicesDiscovered(IBluetoothService service, BluetoothDevice device) {
			device.SetState(PeripheralState.Connected);

			if (_managerDelegate != null) {
				SafeDispatcher.Dispatch(() => _managerDelegate.ServiceDiscoveryFinished(device));
			}
		}

		/// <summary>
		/// Leaves PeripheralObject as it is; only Disconnect clears it.
		/// </summary>
		public void DeviceDisconnected(IBluetoothService service, BluetoothDevice device) {
			device.SetState(PeripheralState.Disconnected);
			device.Reception = Reception.NotConnected;

			Debug.WriteLine($"DeviceDisconnected.{device.PeripheralIdentifier}");

			if (_managerDelegate != null) {
				SafeDispatcher.Dispatch(() => _managerDelegate.Disconnected(device));
			}
		}

		public void DeviceNewRssi(IBluetoothService service, BluetoothDevice device, int rssi) {
			device.Rssi = rssi;
			// Both limits are strict. For example, -60 is above -70, so Good; -80 is above -85 but
			// not above -70, so Moderate; -85 is not above -85, so Bad.
			device.Reception = rssi > (int)ReceptionThresholds.Good ? Reception.Good : rssi > (int)ReceptionThresholds.Moderate ? Reception.Moderate : Reception.Bad;

			if (_managerDelegate != null) {
				SafeDispatcher.Dispatch(() => _managerDelegate.NewRssi(device, rssi));
			}
		}

		/// <summary>
		/// Every adapter change first marks all BluetoothDevices as Disconnected. Unknown,
		/// PoweredOff and PoweredOn also empty the new-device dictionary, so the next batch starts
		/// empty, and Unsupported keeps it.
		/// </summary>
		public void StateChange(State state) {
			SetStateOfAllDevices(PeripheralState.Disconnected);

			switch (state) {
				case State.Unknown:
					// Removes keys from last to first, taking a fresh key array on each pass until
					// the dictionary is empty.
					for (int i = _discoveredNewDevices.Keys.Count - 1; i >= 0; i--)
						_discoveredNewDevices.Remove(_discoveredNewDevices.Keys.ToArray()[i]);

					break;

				case State.Unsupported:
					break;

				case State.PoweredOff:
					for (int i = _discoveredNewDevices.Keys.Count - 1; i >= 0; i--)
						_discoveredNewDevices.Remove(_discoveredNewDevices.Keys.ToArray()[i]);

					if (_managerDelegate != null) {
						SafeDispatcher.Dispatch(() => _managerDelegate.BluetoothHardwareEnabled(false));
					}
					break;

				case State.PoweredOn:
					for (int i = _discoveredNewDevices.Keys.Count - 1; i >= 0; i--)
						_discoveredNewDevices.Remove(_discoveredNewDevices.Keys.ToArray()[i]);

					if (_managerDelegate != null) {
						SafeDispatcher.Dispatch(() => _managerDelegate.BluetoothHardwareEnabled(true));
					}

					break;
			}
		}



		public void SetStateOfAllDevices(PeripheralState state) {
			Debug.WriteLine($"{nameof(BluetoothManager)}.{nameof(SetStateOfAllDevices)}: {state}");

			foreach (BluetoothDevice device in BluetoothDevices) {
				device.SetState(state);
			}
		}
		#endregion

		#region types

		public enum State {
			Unknown,
			Unsupported,
			PoweredOff,
			PoweredOn
		}

		public enum PeripheralState {
			Disconnected,
			Connecting,
			ConnectedServiceDiscovery,
			Connected
		}

		public enum Reception {
			NotConnected,
			Bad,
			Moderate,
			Good
		}

		/// <summary>
		/// dBm limits that DeviceNewRssi compares against with a strict greater-than.
		/// </summary>
		public enum ReceptionThresholds {
			Good = -70,
			Moderate = -85
		}


		#endregion



		/// <summary>
		/// The state is set to Connecting before the service is asked, so it already shows the
		/// attempt while the service works.
		/// </summary>
		private void ConnectToDevice(BluetoothDevice device) {

			if (device == null) {
				return;
			}

			device.SetState(PeripheralState.Connecting);

			_bluetoothService.ConnectToDevice(device);
		}

		/// <summary>
		/// A null device is logged and ignored. An exception from the service is logged and not
		/// rethrown, so the device stays in Connecting.
		/// </summary>
		public void Connect(BluetoothDevice device, bool reconnect = true) {
			if (device == null) {
				Debug.WriteLine("device was null in connect");
				return;
			}


			try {
				ConnectToDevice(device);
			} catch (Exception e) {
				Debug.WriteLine(e.Message);
			}
		}

		/// <summary>
		/// Asks the service only while the device is ConnectedServiceDiscovery or Connected.
		/// Otherwise it returns and does nothing.
		/// </summary>
		public void ReadRssi(BluetoothDevice device) {
			if (device == null) {
				return;
			}

			if (device.State != PeripheralState.ConnectedServiceDiscovery && device.State != PeripheralState.Connected) {
				return;
			}

			_bluetoothService.ReadRssi(device);
		}

		public virtual void Disconnect(BluetoothDevice device) {
			if (device == null) {
				return;
			}
			_bluetoothService.DisconnectDevice(device);
			device.PeripheralObject = null;
		}


		/// <summary>
		/// Creates a new token source, starts the batch loop that depends on it, and only then
		/// starts the service scan.
		/// </summary>
		public void StartScanning() {
			_cancelToken = new CancellationTokenSource();

			if (_enableBatchScanning) {
				StartBatchReporting();
			}

			_bluetoothService.StartScanning();
		}

		/// <summary>
		/// Calls the virtual Disconnect, so a subclass override, such as the sleeping one, runs for
		/// each device.
		/// </summary>
		public virtual void Dispose() {
			foreach (BluetoothDevice device in BluetoothDevices) {
				Disconnect(device);
			}
		}
	}
}
