namespace ComfortControl
{

    /// <summary>
    /// Encapsulation of limit values and counter access.
    /// </summary>
    public struct CountLimits
    {
        public int POINTS_STABLE_GRAD;
        /// <summary>
        ///  Warning, if gradient increase too low and valve is closed.
        /// </summary>
        public int CNT_GRAD_INCREASE_VALVE;
        public int CNT_GRAD_INCREASE_NO_VALVE;
        /// <summary>
        ///  Amount of increasing gradients
        /// </summary>
        public int CNT_TOO_HIGH_LEVEL;
        /// <summary>
        /// Wait until the food temperature stops increasing with this gradient.
        /// </summary>
        public int CNT_CONTINUOUS_HEAT;
        /// <summary>
        /// Wait for the beginning of cooling with this gradient.
        /// </summary>
        public int CNT_COOLING_TOO_FAST;
        /// <summary>
        ///  Counter between the last valve closure where the gradient was negative and the valve leaving the slow reduce state to STATE_VALVE_CLOSED;
        /// </summary>
        public int CNT_STUCK_VALVE_TEMP;
        /// <summary>
        /// If the LPC has changed a lot, reset all counters and let the controller learn the new gradient;
        /// </summary>
        public int CNT_LEVEL_CHANGE_GRADIENT;
        public int PERCENT_PREDICTION_DEFAULT_NO_DATA;
        /// <summary>
        /// Maximum allowed duration for missing steam - above this limit in machine learning states, the process is restarted from scratch
        /// during determination of machine learning keep track of the number of successive runs too high under test conditions
        /// </summary>
        public int CNT_TOO_LOW_LEVEL;
        public int CNT_LEVEL_CHANGE_RESTART;
        public bool ALLOW_MULTI_COOLING;
        public bool ALLOW_SIMPLE_SOFTCOOK;
        public int CNT_ADDFOOD_MESSAGE_RETHROW;
        public int CNT_MAX_SUPPRESSED_POWER_CHANGE;
    }
}
