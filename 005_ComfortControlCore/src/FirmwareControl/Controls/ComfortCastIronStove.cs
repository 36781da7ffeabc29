using System;

namespace ComfortControl
{
    /// <summary>
    /// Represents a Comfort cast-iron stove.
    /// </summary>
    public class ComfortCastIronStove : ComfortStove
    {
        protected TemperaturePoint gradFootPoint;
        protected TemperaturePoint gradTopPoint;
        protected double gradPoint;
        protected double tempGradPoint;

        public ComfortCastIronStove(ComfortCore inner) : base(inner)
        {
        }

        public override void InitConstants()
        {
#if DM_FIRMWARE // members of the DM firmware this code comes from, which this code base does not have
            MisfunctionManagerTimerValue = 20.0;
#endif

            gradFootPoint = new TemperaturePoint();
            gradTopPoint = new TemperaturePoint();
            gradPoint = 0;
            tempGradPoint = 0;

            base.InitConstants();
        }

        public override void SetProcessData(CookProcessData cpd)
        {
            base.SetProcessData(cpd);
        }

        public override void WaveReset()
        {
            gradFootPoint = new TemperaturePoint();
            gradTopPoint = new TemperaturePoint();
            gradPoint = 0;
            tempGradPoint = 0;
            base.WaveReset();
        }

        protected void GradTopPointDetection()
        {
#if DM_FIRMWARE // members of the DM firmware this code comes from, which this code base does not have
            if (temperatureGradient
                && lastPowerLevel == boostLevel
                && bottomSensorTemp > FastWarmingTopBottomMinimumTemp
                && powerLevel == boostLevel
                && gradTopPoint.temp == 0.0)
            {
                gradTopPoint.diff = topSensorTemp - bottomSensorTemp;
                gradTopPoint.temp = topSensorTemp;
                gradTopPoint.time = DateTime.Now;
                gradTopPoint.grad = (gradTopPoint.diff - gradFootPoint.diff) / (gradTopPoint.time.Subtract(gradFootPoint.time).TotalSeconds / 60);

                tempGradPoint = 0;
            }
#endif
        }

        protected void GradFootPointDetection()
        {
#if DM_FIRMWARE // members of the DM firmware this code comes from, which this code base does not have
            if (!setTempGradPoint)
            {
                tempGradPoint = topSensorTemp;
                setTempGradPoint = true;
            }

            if (temperatureGradient
                && bottomSensorTemp > FastWarmingTopBottomMinimumTemp
                && powerLevel == boostLevel
                && gradFootPoint.temp == 0.0
                && ((topSensorTemp - tempGradPoint) >= 3
                || (topSensorTemp - tempGradPoint) <= -3))
            {
                gradFootPoint.diff = topSensorTemp - bottomSensorTemp;
                gradFootPoint.temp = topSensorTemp;
                gradFootPoint.time = DateTime.Now;
            }
#endif
        }        
    }
}
