/*
 * Stores one TemperaturePoint for each notable control event: lid opening and closing, errors
 * found and solved, valve events, power level changes and confirmed heating.
 */
namespace ComfortControl
{
    public struct RelevantMoments
    {
        public TemperaturePoint lidOpen;
        public TemperaturePoint lidClose;
        public TemperaturePoint errorDetection;
        public TemperaturePoint errorSolved;
        public TemperaturePoint valveErrorTriggered;
        public TemperaturePoint powerLevelChange;
        public TemperaturePoint heatingConfirmed;
        public TemperaturePoint valveClosing;
    }
}
