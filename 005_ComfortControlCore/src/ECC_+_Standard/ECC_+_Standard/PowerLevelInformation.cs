namespace ComfortControl
{
    public class TemperaturePoint
    {
        double temp;
        double time;

        public TemperaturePoint()
        {

        }

        public TemperaturePoint(double temp, double time) => (this.temp, this.time) = (temp, time);

        public double Temp { set => temp = value; }
        public double Time { set => time = value; }
    }

    public class PotInformation
    {
        public PotInformation()
        {
        }
    }

    /// <summary>
    /// informations about the mode "PowerLevel@maximumPower"
    /// </summary>
    public class PowerLevelInformation
    {
        readonly int level;

        TemperaturePoint pointIn;
        TemperaturePoint pointOut;
        TemperaturePoint pointMax;
        TemperaturePoint pointMin;
        double gradientAverage;
        bool causedOvertemp;

        private static readonly float LOWPASS_OLD = 0.2f;
        private static readonly float LOWPASS_NEW = 0.8f;
        private static int instanceCounter = 0;

        public PowerLevelInformation()
        {
            instanceCounter++;
        }

        public double MeanGradient { set => gradientAverage = value; }
        public bool CausedOvertemp { set => causedOvertemp = value; }
        public TemperaturePoint PointIn { set => pointIn = value; }
        public TemperaturePoint PointMin { set => pointMin = value; }
        public TemperaturePoint PointMax { set => pointMax = value; }
        public TemperaturePoint PointOut { set => pointOut = value; }
    }
}
