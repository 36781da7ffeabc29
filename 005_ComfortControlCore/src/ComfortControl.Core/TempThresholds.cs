namespace ComfortControl
{
    public struct TempThresholds
    {
        /// <summary>
        /// Below this temperature no cook process will be initiated.
        /// Used for cook only.
        /// </summary>
        public float TEMP_THRESHOLD_LOW_COOK;
        /// <summary>
        /// Below this temperature no heating from stove is necessary. (I know, it says power, but messed up coding.)
        /// Used for cook and was used for cool by Hotpan.
        /// </summary>
        public float TEMP_THRESHOLD_LOW_POWER;
        /// <summary>
        /// Offset that has to be added to overshoot-detection in case target has to be clearly reached,
        /// where a too early switch-off could result in failure of the recipe (e.g. overcooking) - for small food pieces
        /// Used for cook.
        /// </summary>
        public float TEMP_OVERSHOOT_LOW_COOK_SMALL;
        /// <summary>
        /// Offset that has to be added to overshoot-detection in case target has to be clearly reached,
        /// where a too early switch-off could result in failure of the recipe (e.g. overcooking) - for big food pieces
        /// Used for cook
        /// </summary>
        public float TEMP_OVERSHOOT_LOW_COOK_BIG;
        /// <summary>
        /// Offset that has to be added to overshoot-detection in case target has to be clearly reached,
        /// where a too early switch-off could result in failure of the recipe (e.g. overcooking) - for food which is in simmer
        /// Used for cook
        /// </summary>
        public float TEMP_OVERSHOOT_LOW_COOK_SIMMER;
        /// <summary>
        /// Offset that has to be added to overshoot-detection in case target result has to be clearly reached,
        /// where a too early switch-off could result in failure of the recipe (e.g. overcooking).
        /// Used for cook.
        /// </summary>
        public float TEMP_TOLERANCE_OVERSHOOT_LOW;
        /// <summary>
        /// Offset that has to be added to overshoot-detection in case target result has to be clearly reached,
        /// where a too early switch-off could result in failure of the recipe (e.g. overcooking).
        /// Used for cook
        /// </summary>
        public float TEMP_TOLERANCE_OVERSHOOT_HOTSTART;
        /// <summary>
        /// Offset that has to be added to overshoot-detection in case target result has to be clearly reached,
        /// where a too early switch-off could result in failure of the recipe (e.g. overcooking).
        /// </summary>
        public float TEMP_TOLERANCE_OVERSHOOT;

        /// <summary>
        /// Temperature value that must be reached when decrement detection is started after lid open (relative to ambient temperature)
        /// Used for cook and to calculated overshoot/tgt-crossing.
        /// </summary>
        public float TEMP_THRESHOLD_START_HEAT;
        /// <summary>
        /// Temperature value that must be 'overshot' before sustained negative gradient is interpreted as open lid decrement detection
        /// Used for cook and to calculated overshoot/tgt-crossing.
        /// </summary>
        public float TEMP_OFFSET_HOT_START;
        /// <summary>
        /// Temperature value at which  the end of a hot start  has certainly 
        /// occurred - like TEMP_THRESHOLD_START_HEAT, but for closed lid case
        /// Used for cook and to calculated overshoot/tgt-crossing.
        /// </summary>
        public float TEMP_THRESHOLD_HOT_START;
        /// <summary>
        /// Temperature threshold for valve closing temperature during pressureless phase, if target is not in this temperature range /// absolutely neccessary.
        /// Used for cook
        /// </summary>
        public float TEMP_VALVE_CL_DEFAULT;
        /// <summary>
        /// Temperature valve-close threshold addition in case valve close triggers before target temperature
        /// </summary>
        public float TEMP_OFFSET_VALVE_CL_LOW;
        /// <summary>
        /// Temperature valve-close threshold subtraction in case valve close triggers after target temperature
        /// </summary>
        public float TEMP_OFFSET_VALVE_CL_HIGH;
        /// <summary>
        /// Offset which is added to LOW_POWER if the temperature is below infinite
        /// Used for cook
        /// </summary>
        public float TEMP_TOO_LOW_OFFSET;
        /// <summary>
        /// Minimum usage in case of fast cooling is off
        /// </summary>
        public float TEMP_COOLING_FAST_OFFSET;
        /// <summary>
        /// Offset which reduces the clear reach border of the targetclear reached
        /// Used for cook
        /// </summary>
        public float TEMP_TARGET_RGT_TOLERANCE;
        /// <summary>
        /// Offset which reduces the clear reach border of the target at most
        /// </summary>
        public float TEMP_RGT_TOLERANCE_LOWTEMP;
        /// <summary>
        /// Temperature band around the target for target reach detection
        /// Used for cook
        /// </summary>
        public float TEMP_TARGET_CONTROL_TOLERANCE;
        /// <summary>
        /// second tolerance value used only for very low (e.g. "Im Glas" recipe, 61C) final target temperatures. 
        /// Tighter at the moment - higher overshoot is thus accepted compared to standard tolerance (see TEMP_TARGET_CONTROL_TOLERANCE)
        /// </summary>
        public float TEMP_CONTROL_TOLERANCE_LOWTEMP;
        /// <summary>
        /// Minimum temperature limit (where lower temps are declared as noise (which must depend on meas. precision))
        /// Used for cook and some thresholds are based on this. To reduce the impact of temperature slope estimation.
        /// </summary>
        public float TEMP_COOK_START;
        /// <summary>
        /// Absolute highest allowed temperature setpoint for burner
        /// Used for cook
        /// </summary>
        public float TEMP_MAX_ABSOLUTE;
        /// <summary>
        /// Maximum allowed deviation between old and new target value during steaming (in slow steaming mode)
        /// Used for cook
        /// </summary>
        public float TEMP_TARGET_CHANGE_MAX;
        /// <summary>
        /// Maximum target temperature the use is allowed to select. Cannot be disabled by factor.
        /// </summary>
        public float TEMP_TARGET_MAX;
        /// <summary>
        /// Minimum temperature which is effectively expected to be seen by the temperate sensor. any lower temperature values considered measurement error
        /// </summary>
        public float TEMP_RANGE_MIN;
        /// <summary>
        /// Temperature near target, when pot leakage starts to reduce heating effect
        /// </summary>
        public float TEMP_VALVE_LEAKING;
        /// <summary>
        /// Lowest threshold for food liquid weight from temperature curve
        /// Used for cook
        /// </summary>
        public float TEMP_COOK_WEIGHT_ZERO;
        /// <summary>
        /// Lowest threshold for food liquid weight from temperature curve, if targeting low temps
        /// Used for cook
        /// </summary>
        public float TEMP_LOW_COOK_WEIGHT_ZERO;
        /// <summary>
        /// Threshold for food weight from temperature, if temperature remains below that
        /// Used for cook
        /// </summary>
        public float TEMP_COOK_WEIGHT_FIXED;
        /// <summary>
        /// Threshold for food liquid weight from temperature curve where foodweight resolution is doubled
        /// Used for cook
        /// </summary>
        public float TEMP_STEP_COOK_WEIGHT_DOUBLE;
        /// <summary>
        /// temperature threshold band in which some decisions are relaxed: faster turn off at the moment
        /// </summary>
        public float TEMP_FORECAST_PRECISE;
        /// <summary>
        /// Targetundershoot correction for valveclosing, as this shows on the sensor, removed from old floordrive interface, to automatically compensate sensorlocation errors
        /// Used for cook
        /// </summary>
        public float TEMP_OVS_CORRECTION_VALVE_EARLY;
        /// <summary>
        /// Minimum allowed target value the user is allowed to enter
        /// </summary>
        public float TEMP_TARGET_MIN;
        /// <summary>
        /// Temperature below that step-wise approach mode is enabled
        /// Used for cook
        /// </summary>
        public float TEMP_STOVE;
        /// <summary>
        /// Temperature that can be used when lid is open (or will typically trigger LID_OPEN detection if soon below temperature)
        /// </summary>
        public float TEMP_AMBIENT;
        /// <summary>
        /// Temperature difference to the target if immediate reduction without heating is allowed
        /// Used for cook
        /// </summary>
        public float TEMP_MARGIN_RECOVER;
        /// <summary>
        /// Offset that must be added to the target, if that is too high to be reached in the end of a closed end phase
        /// </summary>
        public float TEMP_TOO_HIGH_OFFSET;
        /// <summary>
        /// Moved from CookingControl.cs (used in DriveAlgorithm.cs): finish cook guaranteed if temperature shows decent value above target
        /// End cook regardless of LSE-to-make-sure-we-are-really-cooling feature.If temperature food drops below this margin above TARGET while
        /// cook is nearly finished - default value. This is internally adapted, but initial decision (controlled by this factor) might be too late
        /// </summary>
        public float TEMP_MARGIN_REDUCE_DEFAULT;
        /// <summary>
        /// Maximum overshoot that can be expected, set to 5 for liquids, 5 for small-pieces, 6.5 for big textures during update_TemperatureAndOverShoot
        /// </summary>
        public float TEMP_OVERSHOOT_MAX;
        /// <summary>
        /// Minimum overshoot that can be expected, set to 3 for liquids, 4 for small-pieces, 4.5 for big textures during update_TemperatureAndOverShoot
        /// </summary>
        public float TEMP_OVERSHOOT_MIN;
        /// <summary>
        /// Additionally added overshoot if food is put in from the beginning
        /// </summary>
        public float TEMP_OVERSHOOT_EARLY_FOOD_IN;
        /// <summary>
        /// If temperature falls below target minus this tolerance while in PRESSURELESS state, cook is declared FINISHED
        /// </summary>
        public float TEMP_TOL_PRESSURELESS;
        /// <summary>
        /// Temperature needed to get out of steam/tolerance band to get back normal control of flow
        /// </summary>
        public float TEMP_OFFSET_BACK_TO_STOVE;
        /// <summary>
        /// If cool down is expected to be too fast and food is not within tolerance of target but colder, cook process is ended.
        /// </summary>
        public float TEMP_TOLERANCE_MANUAL_BACK;
        /// <summary>
        /// max. distance from boiling temperature to detect steaming mode. Mind, No hotstart is assumed with this.
        /// </summary>
        public float TEMP_STEAM_START_ERROR;
        /// <summary>
        /// Measured/interpolated temperature value that triggers; Only False-> True allowed; only after HOTSTART is over; Stays constant until pot is on stove again
        /// </summary>
        public float TEMP_FALL_STEAMING;
        /// <summary>
        /// Measured/interpolated temperature value that triggers 
        /// </summary>
        public float TEMP_FALL_SURE_STEAMING;
        /// <summary>
        /// Measured/interpolated temperature value that triggers 
        /// </summary>
        public float TEMP_FALL_STEAM_START;
        /// <summary>
        /// Measured/interpolated temperature value that triggers; Cool-Down with correction due to water weigth
        /// </summary>
        public float TEMP_FALL_COOL_START;
        public double TEMP_GRAD_POINT_HIGH;
        public double TEMP_GRAD_POINT_LOW;
        public double TEMP_GRAD_POINT_PRESSURELESS;
        /// <summary>
        /// Temperature based limit for the feature of low overshoot estimation where pressure is lost (read by DriveAlgorithm)
        /// </summary>
        public double TEMP_OVERSHOOT_OFFSET_LOW;
        public float TEMP_COOLING_TARGET;
        public float TEMP_TARGET_OFFSET_BELOW_BOIL;

        public float TEMP_OFFSET_COOL_GRAD_DETECTION_PIECES;
        public float TEMP_OFFSET_COOL_GRAD_DETECTION_LIQUID;
        public float TEMP_OFFSET_EARLY_REDUCE;
        /// <summary>
        /// Boil temperature
        /// </summary>
        public float TEMP_BOIL_DEFAULT;
        public float TEMP_SAFTEY_OFFSET_FOAMY;
        public float TEMP_REDUCTION_FRAGILE_HOMOGENEOUS_COOKING;
        public float TEMP_OFFSET_TARGET_ADD_FOOD;
        public float TEMP_OFFSET_HOTSTART_REDUCED_POWER;
        public float TEMP_THRESHOLD_COLD_START;

        /// <summary>
        /// Temperature offset subtracted from SoftCook temp limit to determine heat ending threshold
        /// </summary>
        public float TEMP_OFFSET_TARGET_HEAT_END;
        /// <summary>
        /// Temperature over the initial pot target which can be reached even though food hasn't been added, before this is recognized to be a false positive.
        /// </summary>
        public float TEMP_TARGET_THRESHOLD_HEAT_FAKE;
        public float TEMP_TOLERANCE_OVERHEAT_NO_FOOD;
        /// <summary>
        /// A false positive to fake heatup won't be noticed when found after this amount of time from the start.
        /// </summary>
        public float TEMP_LIMIT_FAKE_NO_CONFIRM;

        /// <summary>
        /// Value added to target to allow D-Part increase at the end of a cook to make power reductions less likely (Babyfood starter tgt 69C)
        /// </summary>
        public float TEMP_OFFSET_INCREASE_D_CONTROL;
        /// <summary>
        /// Offset added to target temperature when reducing heating - lower value assures holding the cook at least temporarily
        /// </summary>
        public float TEMP_OFFSET_NOT_TURNED_OFF;
    }
}
