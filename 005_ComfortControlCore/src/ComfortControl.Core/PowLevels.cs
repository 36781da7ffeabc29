namespace ComfortControl
{
    public struct PowLevels
    {
        /// <summary>
        /// Percentage power level for high power level
        /// </summary>
        public float FACTOR_POWER_FULL;
        /// <summary>
        /// Percentage power level for low power level
        /// </summary>
        public float FACTOR_POWER_LOW;
        /// <summary>
        /// Percentage power level for med power level
        /// </summary>
        public float FACTOR_POWER_MED;
        /// <summary>
        /// Step width of power decrement
        /// </summary>
        public float FACTOR_POWER_STEP;
        /// <summary>
        /// Percentage power level when lid is open
        /// </summary>
        public float FACTOR_POWER_LID_OPEN;
        /// <summary>
        /// Warming level
        /// </summary>
        public float FACTOR_BOOST;

        public float FACTOR_POWER_REDUCED;
        /// <summary>
        /// Percentage power level for simmer phase
        /// </summary>
        public float FACTOR_POWER_HEAT_SIMMER;

        /// <summary>
        /// Amount of food (percentatage of pot volume) seperating small amount from big amount (liquid textured food)
        /// </summary>
        public float FOOD_LIQUID_AMOUNT_BIG;
        /// <summary>
        /// Amount of food (percentatage of pot volume) seperating small amount from big amount (small piece textured food)
        /// </summary>
        public float FOOD_SMALL_AMOUNT_BIG;
        /// <summary>
        /// Amount of food (percentatage of pot volume) seperating small amount
        /// </summary>
        public float FOOD_SMALL_AMOUNT_SMALL;
        /// <summary>
        /// Amount of food (percentatage of pot volume) seperating small amount from big amount (big textured food)
        /// </summary>
        public float FOOD_BIG_AMOUNT_NEUTRAL;
        /// <summary>
        /// Volume factor seperating small volume from big volume
        /// </summary>
        public float FOOD_BIG_VOLFACTOR_NEUTRAL;
        /// <summary>
        /// Time seperating needed cook time from small to big texture foods
        /// </summary>
        public float FOOD_BIG_TIME_NEUTRAL;
        /// <summary>
        /// Amount of food (percentatage of pot volume) seperating small amount (lower limit) from big amount (upper limit)
        /// </summary>
        public float FOOD_AMOUNT_USE_BOOST;
    }
}
