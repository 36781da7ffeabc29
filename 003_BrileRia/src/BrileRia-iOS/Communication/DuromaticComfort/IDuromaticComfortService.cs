/*
 * Adds the two device commands that DuromaticComfortManager.Disconnect sends, readings off and
 * then sleep, before the ordinary disconnect.
 */
using BrileRia.Model;

namespace BrileRia.Communication.DuromaticComfort {
	public interface IDuromaticComfortService : IBluetoothService {
		void SleepDevice(IBluetoothDevice device);
		void EnableTemperatureReadings(IBluetoothDevice device, bool enable);
	}
}
