/*
 * Receives callbacks about the adapter state and about each hob's discovery, connection and signal
 * strength, and receives every decoded value read from a hob. Each device callback passes the
 * HobDevice first, so one receiver can serve several hobs at once.
 */
namespace HobController.Communication
{
    using HobController.Communication.BluetoothServices;

    public interface IHobManagerDelegate
    {
        void AdapterStateChanged(BluetoothAdapterState state);

        /// <summary>
        /// Takes a HobDevice, whereas IHobService raises discoveries as BluetoothScanResult.
        /// </summary>
        void Discovered(HobDevice device);

        void Connected(HobDevice device);

        void ServiceDiscoveryFinished(HobDevice device);

        void Disconnected(HobDevice device);

        void NewRssi(HobDevice device, int rssi);

        void HobConfigurationRead(HobDevice device, HobConfiguration config);

        void HobStatusChanged(HobDevice device, HobStatus status);

        void HobCharacteristicCurveRead(HobDevice device, CharacteristicCurve curve);

        void StatusMessageReceived(HobDevice device, StatusMessage message);

        void ControlAreaStatusChanged(HobDevice device, ControlAreaStatus status);

        void ControlAreaConfigurationRead(HobDevice device, ControlAreaConfiguration config);

        void ModelNumberRead(HobDevice device, string modelNumber);

        void SerialNumberRead(HobDevice device, string serialNumber);
    }
}
