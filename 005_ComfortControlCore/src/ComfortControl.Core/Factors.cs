namespace ComfortControl
{
    public struct Factors
    {
        public double GRAD_RATIO_REDUCE;
        public double COEFF_COOK_WEIGHT_LOW;
        public float FACTOR_TEMP_STRETCH;
        public double RATIO_GRAD_MAIN_LOCAL_VALVE_CL;
        public double COEFF_GRAD_SETTLE_RATIO;
        public double COEFF_DTEMP_COOL_GRAD;
        /// <summary>
        /// To be filled with appropriate value from PID control parameters
        /// Thus, it can be adjusted through (P)arameters.txt. 
        /// By default, small food pieces, it is supposed to be a value around 2500.
        /// </summary>
        public double COEFF_GRAD_HEAT_COOL;
        public double COEFF_GRAD_HEAT_DIRECT_COOL;
        public double RATIO_GRAD_RISING_OK;
        public double RATIO_GRAD_INCREASE;
        public float FACTOR_EARLY_TURN_OFF;
        public float RATIO_GRAD_COOL_STEAM;
        public float RATIO_GRAD_COOL_FAST_STEAM;
        public float RATIO_GRAD_STEAM_START;

        /// <summary>
        /// This is to be used before STEAM_START.
        /// 
        /// Time for cooling = estimated cooling up to COOK_END
        /// Then, no-cooking-time = (1 - WHEIGHT_PASSIVE) * no-cooking-time + WHEIGHT_PASSIVE * cooltime,
        /// so WHEIGHT_PASSIVE = 1 is full (passive) cooltime added and should be used for foods that are not
        /// sensitive to early pressure reduction in the pot, e.g. home-canning products of juice, or pickle 
        /// applications, soup, stew of mutton, beef, and pork
        /// </summary>
        public float COEFF_COOL_TIME_WHEIGHT_PASSIVE;

        /// <summary>
        /// This is to be used after STEAM_START.
        /// 
        /// Time for cooling = estimated cooling up to COOK_END
        /// Then, no-cooking-time = (1 - WHEIGHT_STEAM) * no-cooking-time + WHEIGHT_STEAM * cooltime,
        /// so WHEIGHT_STEAM = 0 is no cooltime added and should be used for foods that are not
        /// sensitive to early pressure reduction in the pot, e.g. home-canning products of juice, or pickle 
        /// applications, soup, stew of mutton, beef, and pork
        /// </summary>
        public float COEFF_COOL_TIME_WHEIGHT_STEAM;

        /// <summary>
        /// 0: liner -> live forecast and grad history
        /// 1: fully parabolic
        /// 2: partially parabolic -> old food only
        /// </summary>
        public float COEFF_WEIGHT_LIN_TO_PARABOLA;

        public float COEFF_COOLTIME_ESTIM_LIQUID;
        public float COEFF_COOLTIME_ESTIM_PASTY;

        /// <summary>
        /// Factor for calculating the margin of tolerance for not increasing again after decrement.
        /// </summary>
        public float FACTOR_NOT_INCREASE_SAFETY;
        public double FACTOR_COOL_GRAD_CORRECTION_LIN;
        public double FACTOR_COOL_GRAD_CORRECTION_EXP;
        public double FACTOR_COOL_GRAD_CORRECTION_VOL;
        public float FACTOR_COOL_SPEED_SMALL_PCS;
        public float FACTOR_COOL_SPEED_BIG_PCS;
        public double COEFF_LOWPASS_OLD_FORECAST;
        public double COEFF_LOWPASS_NEW_FORECAST;
        public double COEFF_GRAD_TEMP_OVERSHOOT_S_PCS;
        public double COEFF_GRAD_TEMP_OVERSHOOT_B_PCS;
        public double RATIO_WAIT_FOR_COOK_COMPLETE;
        public float FACTOR_COOK_WEIGHT_NO_WAIT;
        public double COEFF_COOL_GRAD_BIG_PCS;
        public double RATIO_MASS_GRAD;
        public double RATIO_GRAD_COOL_ON_OFF_STOVE;
        public double COEFF_BASIS_TEMP_TRANSFORMATION;
        public double RATIO_GRAD_TEMP_OVS_CAST;


        /// <summary>
        /// Percent tolerance of remaining cooking time that has no effect
        /// </summary>
        public double TOT_COOK_DURATION_TOLERANCE;
        /// <summary>
        /// Percent tolerance of remaining cook time that causes audio alert 
        /// </summary>
        public double SOFT_COOK_DURATION_TOLERANCE;
        /// <summary>
        /// Prcent threshold of the cook time
        /// that generates an alert to recheck the doneness of the food
        /// </summary>
        public int COOK_DURATION_ALARM_THRESHOLD;
        /// <summary>
        /// Time extension delta witch is used to increase the estimated cook time remaining
        /// after an adjustment of the doneness of the food
        /// </summary>
        public double REM_COOK_TIME_INCREASE_FACTOR;
        /// <summary>
        /// P factor used in early pressure loss
        /// </summary>
        public double EARLY_REDUCE_P_FACTOR;
        /// <summary>
        /// D factor used in early pressure loss
        /// </summary>
        public double EARLY_REDUCE_D_FACTOR;
        /// <summary>
        /// The step width by which the power is reduced if the control quality is good but pressure is lost.
        /// </summary>
        public double EARLY_REDUCE_STEP_PERCENT;
        /// <summary>
        /// Factor to lower the trigger sensitivity for a power reduction.
        /// </summary>
        public double CONTROL_TRIGGER_LEVEL_SCALING;
        /// <summary>
        /// Factor to reduce the target cooling slope by
        /// </summary>
        public double COOL_GRAD_REDUCE_FACTOR;
        
        /// <summary>
        /// Exponential factor for calulating the factor for power interpolation dependent on the temperature slope.
        /// </summary>
        public double POWER_DT_FACTOR_E;
        /// <summary>
        /// Linear factor for calulating the factor for power interpolation dependent on the temperature slope.
        /// </summary>
        public double POWER_DT_FACTOR_LIN;
        /// <summary>
        /// Increase the interpolaion time in case the rise does not match due to performance limitation
        /// </summary>
        public double TEMP_RISE_INTERPOLATION_HEATING_FACTOR;
        /// <summary>
        /// Reduce the interpolaion time in case the fall does not match due to performance limitation
        /// </summary>
        public double TEMP_FALL_INTERPOLATION_HEATING_FACTOR;

        /// <summary>
        /// Increase the interpolaion time in case the rise does not match due to performance limitation
        /// </summary>
        public double DTMAX_RISE_INTERPOLATION_HEATING_FACTOR;
        /// <summary>
        /// Reduce the interpolaion time in case the fall does not match due to performance limitation
        /// </summary>
        public double DTMAX_FALL_INTERPOLATION_HEATING_FACTOR;

        /// <summary>
        /// additional factor to estimate cooling curves during hotstart
        /// </summary>
        public float FACTOR_GRADIENT_EST_EARLY_STEAMING;

        /// <summary>
        /// factor of max. temperature raise in the design of the l_Profile (met in DriveAlgorithm)
        /// </summary>
        public double FACTOR_HEATING_DT_MAX;

        /// <summary>
        /// factor of normalized temperature raise in the design of the l_Profile (met in DriveAlgorithm)
        /// </summary>
        public double FACTOR_HEATING_GRAD_WATER;

        /// <summary>
        /// dependency of unknown food properties to the potential of a valve reduction in the first minutes of a cook
        /// </summary>
        public double REDUCTION_TIME_DEPENDENCY;

        /// <summary>
        /// time factor dependency of immediately consecutive valve reductions (reductions within reduced state)
        /// </summary>
        public double CONSECUTIVE_REDUCTION_SCALING;
    }
}
