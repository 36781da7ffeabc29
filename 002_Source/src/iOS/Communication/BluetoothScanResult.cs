/*
 * Holds one scan result's identifier, name, platform object, signal strength, connectability and
 * manufacturer bytes; the HobDevice constructor copies all of them except Connectable.
 */
namespace HobController.Communication
{
    public class BluetoothScanResult
    {
        public string PeripheralIdentifier { get; set; }
        public string PeripheralName { get; set; }
        public object PeripheralObject { get; set; }
        public int Rssi { get; set; }
        public bool Connectable { get; set; }
        public byte[] ManufacturerData { get; set; }
    }
}
