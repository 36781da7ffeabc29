using HobController.Communication;

namespace BrileRia.Model
{
    public class EgoHobDevice : HobDevice, IBluetoothDevice
    {
        string IBluetoothDevice.PeripheralName { get; set; }

        string IBluetoothDevice.PeripheralIdentifier { get; set; }

        object IBluetoothDevice.PeripheralObject { get; set; }
    }
}
