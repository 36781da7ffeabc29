namespace BrileRia.Storage
{
    /// <summary>
    /// The point here is to make sure we are serializing exactly what we need to.
    /// </summary>
    public class DuromaticComfortDevice : BluetoothDevice
    {
        private float?/*nullable*/ _temperature;


        public float?/*nullable*/ Temperature
        {
            set => _temperature = value;
        }
    }
}
