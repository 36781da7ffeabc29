/*
 * Adds the temperature callback that DuromaticComfortManager.DeviceNewTemperature calls directly
 * to the base delegate.
 */
using BrileRia.Storage;

namespace BrileRia.Communication.DuromaticComfort {
	public interface IDuromaticComfortManagerDelegate : IBluetoothManagerDelegate {
		void NewTemperature(BluetoothDevice device, float temperatureCelsius);
	}
}
