namespace ComfortControl
{
    /// <summary>
    /// Bluetooth data.
    /// </summary>
    public struct Bluetooth
    {
        public float FACTOR_OFFLINE_SAFETY;
        /// <summary>
        /// Value for time tolerance below minRSSI
        /// </summary>
        public int TIME_TOLERATED_OFFLINE_MIN;
        /// <summary>
        /// Value for time tolerance above minRSSI
        /// </summary>
        public int TIME_TOLERATED_OFFLINE_MAX;
        /// <summary>
        /// Value for the tolerance time after offline state has started
        /// </summary>
        public int TIME_TOLERATED_OFFLINE_REDUCED;
        /// <summary>
        /// Value for the time we expect the user to reach the kitchen
        /// </summary>
        public int TIME_TO_REACH_KITCHEN;
        /// <summary>
        /// Value for RSSI of GOOD being below this value
        /// </summary>
        public int RSSI_GOOD;
        /// <summary>
        /// Value for RSSI of Moderate being below this value
        /// </summary>
        public int RSSI_MODERATE;
        /// <summary>
        /// Values for RSSI of disconnected
        /// </summary>
        public int RSSI_DISCONNECTED;
        /// <summary>
        /// We allow more time if connection got established already
        /// </summary>
        public int TIME_RECONNECT;
        public int TIME_BLE_ADVERTISING;
    }

}
