namespace ComfortControl
{
    public struct Times
    {
        public int SAMPLE_TIME;
        public int TIME_COOLING_DEFAULT;
        public int TIME_PRE_ALERT_LONG;
        public int TIME_PRE_ALERT_MEDIUM;
        public int TIME_PRE_ALERT_SHORT;
        public int TIME_COOLING_BIG_MARGIN;
        /// <summary>
        /// If desirable target temperature in CAST-cool is below a certain threshold, POWER output immediately to 0.
        /// Mind saturating I-part of controller: immediate start from still-to-high PID-command could be quite late then
        /// </summary>
        public int TIME_CAST_TURN_OFF_DIRECTLY;
        public int TIME_TAO_GRAD_SETTLE;
        public int TIME_TAO_COOL_GRAD_SETTLE;
        /// <summary>
        /// Time needed to declare pressurevalve closed. Mind that steep temperature change means that valve is closed even without this time.
        /// Thus, this requirement is satisfied earlier then.
        /// </summary>
        public int TIME_TO_OVERHEAT_DEFAULT;
        public int TIME_OFFSET_LOW_RECOGNITION;
        public int TIME_COOLING_SMALL_MARGIN;
        public int TIME_TOL_TURN_OFF_EARLY;
        public int TIME_BEFORE_REDUCE_AGAIN;
        public int TIME_BEFORE_INCREASE_AGAIN;
        public int TIME_RETURN_TOLERANCE_BAND;
        /// <summary>
        /// Additional time in seconds to extend the remaining control time in case there have been notification about no increase of the output level.
        /// </summary>
        public int TIME_REMAINING_NOT_INCREASE;
        /// <summary>
        /// Timeout after that an ordinary message "reduce power" will be issued in case the current level could not be held because of too long temperature fall with respect to control performance.
        /// </summary>
        public int TIME_TURN_DOWN_TEMP_FALL;
        /// <summary>
        /// Timeout after that an ordinary message "increase power" will be issued in case the current level could not be held because of too long temperature rise with respect to control performance.
        /// </summary>
        public int TIME_TURN_ON_TEMP_RISE;
        /// <summary>
        /// Timeout after that an ordinary message "reduce power" will be issued in case the previous cook mode was pasty and will be continued in a steam cooking mode.
        /// </summary>
        public int TIME_STEAM_TEMP_FALL;
        /// <summary>
        /// Timeout after that an ordinary message "cool lid" will be issued in case there has been a final cook temperature decrease and no further improvement in doneness level.
        /// </summary>
        public int TIME_COOL_TEMP_FALL;
        /// <summary>
        /// Timeout after that an ordinary message "reduce power" will be issued while a temperature fall during cool down has been detected.
        /// </summary>
        public int TIME_IGNORE_COOLING_FAST;
        /// <summary>
        /// If previous processstate was STATE_OFF, temporarily delay the response to established faster temperature increase (may have been caused by Hotpan power intrusion
        /// </summary>
        public int TIME_DELAY_BEEN_STATE_OFF;
        /// <summary>
        /// Additional offset when Hotpan is back on stove after detection of lid open to detect actually fall of temperature to cause additional reduction of power.
        /// </summary>
        public int TIME_DELAY_LIDOPEN_BACK_STOVE;
        /// <summary>
        /// Delay before reducing before reducing the power after the lid has been closed from open state.
        /// </summary>
        public int TIME_LIDOPEN_REDUCED_POWER;
        /// <summary>
        /// During renewal boil, at least this much time elapses before power reduction is triggered 
        /// </summary>
        public int TIME_BOIL_UNTIL_POWER_REDUCE;
        public int TIME_THRESHOLD_SIMPLIFY_SOFTCOOK;
        /// <summary>
        /// Show steaming message or temperature fall if time is over
        /// But do not show temperature fall due to LidOpen or lid still open
        /// </summary>
        public int TIME_STEAM_MESSAGE_DISPLAY;
        /// <summary>
        /// Measurement of time of power level 1 to force it to 0 after this time, mind that by switching valves off and onagain, displayed time might be wrong, so use by parameter at the moment
        /// </summary>
        public int TIME_LEVEL1_FORCE0;
        public int TIME_THRESHOLD_REDUCE_COOL_ESTIMATION;

        public int TIME_VALVE_MESSAGE_DISPLAY;
        /// <summary>
        /// After burner has been turned on, by how much must temperature raise such that hotstart can be declared finished and cook actually begins.
        /// </summary>
        public int TIME_HEAT_RAMP_HOT_START;
        public int TIME_INTERVAL_MANUAL_LEVEL_CHANGE;
        public int TIME_TOLERANCE_EARLY_SOFTCOOK;
        /// <summary>
        /// Additional time in seconds to extend the remaining control time in case there have been notification about no possible turn on of the burner.
        /// </summary>
        public int TIME_REMAINING_NOT_TURN_ON;
        /// <summary>
        /// Additional time in seconds to extend the remaining control time in case there have been notification about no possible turn off of the burner.
        /// </summary>
        public int TIME_REMAINING_NOT_TURN_OFF;
        /// <summary>
        /// Delay after the action of a power step change for the stabilization and sampling of the temperature gradient.
        /// </summary>
        public int TIME_NEW_POWER_DELAY;
        public int TIME_DELAY_VALVECLOSE_REDUCE;
        /// <summary>
        /// Maximum Time for little cold start recogniton before actual recognition is delayted to FTS_Start
        /// </summary>
        public int TIME_DELAY_HOTSTART_SETTLING;
        /// <summary>
        /// If last sample of measured/interpolated temperature is below this time, disable lid close detection
        /// </summary>
        public int TIME_OFFSET_LID_DETECTION;
    }
}
