namespace BrileRia.Model
{
    /// <summary>
    /// A Bluetooth peripheral as the Bluetooth services address it.
    /// </summary>
    public interface IBluetoothDevice
    {
        string PeripheralName { get; set; }

        string PeripheralIdentifier { get; set; }

        object PeripheralObject { get; set; }
    }
}
