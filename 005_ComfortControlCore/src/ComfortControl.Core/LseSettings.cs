namespace ComfortControl
{
    public struct LseSettings
    {
        /// <summary>
        /// Not used
        /// </summary>
        public int MAX_N_POINTS;
        /// <summary>
        /// Not used
        /// </summary>
        public int NOISE_ACCEPTANCE;
        /// <summary>
        /// Threshold of valid points known for slope estimation (used to calculate gradients)
        /// starting up with this clearly less than max value, jitter may trigger a higher grad when heating up has started
        /// </summary>
        public int MIN_N_POINTS;
        /// <summary>
        /// Factor to weigh data from the past /NOT USED/
        /// </summary>
        public double VARIANCE_RATIO;
    }
}
