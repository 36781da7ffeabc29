namespace ComfortControl
{
    /// <summary>
    /// A struct, so assigning or passing it copies all twelve fields, and any field not set
    /// explicitly is 0.
    /// </summary>
    public struct PID_Parameters
    {
        public double CONTROL_PARAM_P;
        public double CONTROL_PARAM_I;
        public double CONTROL_PARAM_D;
        public double CONTROL_PARAM_D_LOW;
        public double SATURATION_LIMIT_I;
        public double CONTROL_PARAM_P_BIG;
        public double CONTROL_PARAM_D_BIG;
        public double CONTROL_PARAM_I_BIG;
        public double SATURATION_LIMIT_I_BIG;
        public double FACTOR_HEAT_CAPACITY_CONTROL;
        public double FACTOR_POWER_DELTA_REDUCE;
        public double FACTOR_POWER_DELTA_INCREASE;
    }
}
