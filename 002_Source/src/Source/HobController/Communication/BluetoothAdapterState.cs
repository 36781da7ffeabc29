namespace HobController.Communication
{
    public enum BluetoothAdapterState
    {
        Unknown,
        Unsupported,
        PoweredOff,
        PoweredOn
    }

    public enum BluetoothPeripheralState
    {
        /// <summary>
        /// Indicates that the peripheral is disconnected.
        /// </summary>
        Disconnected,

        /// <summary>
        /// Indicates that the connection with the peripheral is in progress.
        /// </summary>
        Connecting,

        /// <summary>
        /// Indicates that the system is performing service discovery on this peripheral.
        /// </summary>
        ConnectedServiceDiscovery,

        /// <summary>
        /// Indicates that the peripheral is connected.
        /// </summary>
        Connected
    }
}
