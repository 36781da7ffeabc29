namespace BrileRia.Communication {
	public abstract partial class BluetoothManager {
		/// <summary>
		/// Ends the scan and its reports to the delegate.
		/// </summary>
		public void StopScanning() {
			_cancelToken?.Cancel();
			_bluetoothService.StopScanning();
		}
	}
}
