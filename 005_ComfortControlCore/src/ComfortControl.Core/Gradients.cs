namespace ComfortControl
{
    public struct Gradients
    {
        /// <summary>
        /// Temperature Gradient value of temperature raise indicating that heating has actually started 
        /// after HOT_CLOSE phase.
        /// </summary>
        public double GRAD_THRESHOLD_START_HEAT;

        /// <summary>
        /// Steepest negative slope of temperature signal that does not yet trigger anything during
        /// LID_OPEN. Smaller negative derivations will trigger OPEN_NOTIFIED.
        /// </summary>
        public double GRAD_THRESHOLD_HOT_START;

        /// <summary>
        /// Maximum Temperature Gradient value of temperature fall, right now just used to estimate the time
        /// when the temperature is probably close up. For the future, this should become a percentage of exaxt gradient
        /// in Hotpot.
        /// </summary>
        public double GRAD_THRESHOLD_HOT_CLOSE;

        public double GRAD_DERIV_THRESHOLD_HOT_START;

        /// <summary>
        /// Minimum value of the low pass filtered temperature in degree that signals a definite difference from being hot.
        /// </summary>
        public double GRAD_THRESHOLD_HOTSTART_SETTLED;

        /// <summary>
        /// Default cool gradient threshold value that can be expected in case the pot is reaching boil, but not yet fully heated
        /// </summary>
        public double GRAD_MIN_DEFAULT;
        public double GRAD_STILL_FALLING;
        /// <summary>
        /// Negative temperature gradient (K/sec) at boil (this value only used on early food input).
        /// </summary>
        public double GRAD_COOLING_DEFAULT;
        /// <summary>
        /// Threshold for temperature gradient that determines the falling edge of the temperature
        /// </summary>
        public double GRAD_THRESHOLD_TURN_LOW;
        /// <summary>
        /// Negative temperature gradient (K/sec) below expected gradient that is interpreted as heating power too low (if power is on).
        /// </summary>
        public double GRAD_TOO_LOW_HEATING;
        /// <summary>
        /// Negative temperature gradient (K/sec) above expected gradient that is interpreted as heating power too high (if power is on).
        /// </summary>
        public double GRAD_TOO_HIGH_HEATING;
        /// <summary>
        /// Lowest threshold for the measured temperature increase
        /// in order to classify as measurement padding or not
        /// </summary>
        public double GRAD_HEATING_FORECAST_SMALL;
        /// <summary>
        /// Medium threshold for the measured temperature increase
        /// </summary>
        public double GRAD_HEATING_FORECAST_MEDIUM;
        /// <summary>
        /// Highest threshold for the measured temperature increase
        /// in order to classify as measurement padding or not
        /// </summary>
        public double GRAD_HEATING_FORECAST_BIG;
        /// <summary>
        /// Threshold for the measured temperature increase
        /// </summary>
        public double GRAD_HEATING_FORECAST;
        /// <summary>
        /// Negative temperature gradient (K/sec) threshold when the pot is considered to be cooling at a slow rate.
        /// </summary>
        public double GRAD_COOL_SLOW_FORECAST;
        /// <summary>
        /// Negative temperature gradient (K/sec) threshold when the pot is considered to be cooling at a fast rate.
        /// </summary>
        public double GRAD_COOL_FAST_FORECAST;
        public double GRAD_DESTEAMING_OVER;
        public double GRAD_DESTEAMING_OK;
        /// <summary>
        /// Negative temperature gradient (K/sec) at which maximum passive cooling is detected.
        /// </summary>
        public double GRAD_COOL_PASSIVE_MIN;
        /// <summary>
        /// Negative temperature gradient (K/sec) threshold when the pot is considered to be cooling at a passive rate.
        /// </summary>
        public double GRAD_COOL_PASSIVE_FORECAST;
        /// <summary>
        /// Temperature gradient at which temperature is rising significantly.
        /// </summary>
        public double GRAD_DERIV_TEMPERATURE_REGAINING;
        /// <summary>
        /// Negative temperature gradient (K/sec) threshold when the pot is considered to cooling at a fast rate.
        /// </summary>
        public double GRAD_COOLING_FAST;

        public double GRAD_COOLING_MED;

        public double GRAD_COOLING_X_SLOW;

        public double GRAD_THRESHOLD_BOIL_STABLE;
    }
}
