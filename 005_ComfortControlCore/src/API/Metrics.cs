namespace ComfortControl.Facade
{
    /// <summary>
    /// Metrics of the place the stove stands: altitude and air pressure (they set the boiling point).
    /// </summary>
    public class Metrics
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="altitude">height above sea level in m</param>
        /// <param name="airPressure">air pressure in mbar</param>
        public Metrics(double altitude, double airPressure)
        {
            Altitude = altitude;
            AirPressure = airPressure;
        }

        /// <summary>
        /// Height above sea level in m
        /// </summary>
        public double Altitude { get; }

        /// <summary>
        /// Air pressure in mbar
        /// </summary>
        public double AirPressure { get; }
    }
}
