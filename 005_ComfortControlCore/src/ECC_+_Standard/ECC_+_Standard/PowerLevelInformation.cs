/*
 * Data holders that describe how the temperature behaved at one power level. TemperaturePoint
 * pairs a temperature with a time. PowerLevelInformation keeps the entry, exit, maximum and
 * minimum points, a mean gradient and whether the level caused overtemperature, all as plain
 * settable properties.
 */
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

        public double Temp { get => temp; set => temp = value; }
        public double Time { get => time; set => time = value; }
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
        /// <summary>
        /// The count is shared across all instances in the process and only ever increases.
        /// </summary>
        private static int instanceCounter = 0;

        public PowerLevelInformation()
        {
            instanceCounter++;
        }

        public double MeanGradient { get => gradientAverage; set => gradientAverage = value; }
        public bool CausedOvertemp { get => causedOvertemp; set => causedOvertemp = value; }
        public TemperaturePoint PointIn { get => pointIn; set => pointIn = value; }
        public TemperaturePoint PointMin { get => pointMin; set => pointMin = value; }
        public TemperaturePoint PointMax { get => pointMax; set => pointMax = value; }
        public TemperaturePoint PointOut { get => pointOut; set => pointOut = value; }
    }
}
