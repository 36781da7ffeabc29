namespace BrileRia.Communication.DuromaticComfort {
	using Storage;

	public partial class DuromaticComfortManager {
		/// <summary>
		/// The lid that connected last.
		/// </summary>
		public DuromaticComfortDevice LastConnectedDuromaticDevice { get; private set; }

		protected override BluetoothDevice CreateDevice() => new DuromaticComfortDevice();

		/// <summary>
		/// Hands the manager to the platform's service, which reports the lids and their temperatures to it.
		/// </summary>
		public void Initialize() => _duromaticComfortService.Initialize(this);

		public override void DeviceConnected(IBluetoothService service, BluetoothDevice device, object peripheralObject) {
			LastConnectedDuromaticDevice = device as DuromaticComfortDevice;
			base.DeviceConnected(service, device, peripheralObject);
		}
	}
}
