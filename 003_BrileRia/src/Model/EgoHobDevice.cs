using HobController.Communication;

namespace BrileRia.Model
{
    public class EgoHobDevice : HobDevice, IBluetoothDevice
    {
        /// <summary>
        /// Which of the known devices this is.
        /// </summary>
        public BrileRia.Device.DeviceId Id { get; set; }

        /// <summary>
        /// False until the device was set up with the current build.
        /// </summary>
        public bool IsInitialized { get; set; }

        /// <summary>
        /// The probe notification step reached last.
        /// </summary>
        public int AdditionalprobeNotificationStep { get; set; }

        string IBluetoothDevice.PeripheralName { get; set; }

        string IBluetoothDevice.PeripheralIdentifier { get; set; }

        object IBluetoothDevice.PeripheralObject { get; set; }
    }
}
