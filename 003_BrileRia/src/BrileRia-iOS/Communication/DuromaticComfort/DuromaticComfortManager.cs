/*
 * Bluetooth manager for Duromatic comfort devices. It takes its IDuromaticComfortService from the
 * Xamarin.Forms DependencyService and passes it with the delegate to the base. It keeps only
 * LastConnectedDuromaticDevice for bulk operations, and by default switches off temperature
 * readings and sleeps the device before the base disconnect.
 */
namespace BrileRia.Communication.DuromaticComfort {
	using System.Collections.Generic;
	using Storage;

	public partial class DuromaticComfortManager : BluetoothManager {
		public DuromaticComfortManager(IDuromaticComfortManagerDelegate managerDelegate) {
			_duromaticComfortService = Xamarin.Forms.DependencyService.Get<IDuromaticComfortService>();
			_duromaticComfortManagerDelegate = managerDelegate;
			Initialize(managerDelegate, _duromaticComfortService);
		}

		public const string ThermometerServiceUUID = "1809";
		public const string ThermometerCharacteristicUUID = "2A1E";

		public const string SleepServiceUUID = "FFE0";
		public const string SleepCharacteristicUUID = "FFE1";
		public const byte SleepCharacteristicWriteValue = 0x01;

		private readonly IDuromaticComfortManagerDelegate _duromaticComfortManagerDelegate;
		private readonly IDuromaticComfortService _duromaticComfortService;


		/// <summary>
		/// A new list is built on every access, so changes made by a caller do not persist.
		/// </summary>
		public override List<string> DeviceNamePrefixes =>
			new List<string> { "Prod_V1_KR_DUROLIGHT_", "Prod_V1_KR_SH25_", "Prod_V2_KR_DUROLIGHT_", "Prod_V2_KR_SH25_", "x2_V1_KR_DUROLIGHT_", "x2_V1_KR_SH25_" };
		/// <summary>
		/// An empty array when nothing is stored, so SetStateOfAllDevices and Dispose then do
		/// nothing.
		/// </summary>
		protected override IEnumerable<BluetoothDevice> BluetoothDevices => LastConnectedDuromaticDevice != null ? new[] { LastConnectedDuromaticDevice } : new BluetoothDevice[0];

		protected override bool ShowDialogs => false;

		/// <summary>
		/// Calls the delegate directly on the caller's thread, not through SafeDispatcher as the
		/// base callbacks do.
		/// </summary>
		public void DeviceNewTemperature(IBluetoothService service, BluetoothDevice device, float temperature) => _duromaticComfortManagerDelegate.NewTemperature(device, temperature);

		public override void ServicesDiscovered(IBluetoothService service, BluetoothDevice device) {
			base.ServicesDiscovered(service, device);
		}

		/// <summary>
		/// Sends every base-level disconnect, Dispose included, through the sleeping path.
		/// </summary>
		public override void Disconnect(BluetoothDevice device) => Disconnect(device, true);

		/// <summary>
		/// Order: stop temperature readings, sleep the device, then drop the link. With sleep
		/// false, or with no service, only the base disconnect runs.
		/// </summary>
		public void Disconnect(BluetoothDevice device, bool sleep) {
			if (device == null) {
				return;
			}

			if (_duromaticComfortService != null && sleep) {
				_duromaticComfortService.EnableTemperatureReadings(device, false);
				_duromaticComfortService.SleepDevice(device);
			}

			base.Disconnect(device);
		}
	}
}
