using System;

namespace ComfortControl.Facade
{
    /// <summary>
    /// Stove Parameters
    /// </summary>
    public class StoveParameters
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public StoveParameters() { }

        /// <summary>
        /// Constructor from the stove settings of the app: stove kind and power levels as stored,
        /// boost, number of zones, the chosen pots and the metrics of the place.
        /// </summary>
        public StoveParameters(string kind, string powerLevels, bool hasBoost, string zones, string pots, Metrics metrics)
        {
            StoveKind parsedKind;
            this.kind = Enum.TryParse(kind, true, out parsedKind) ? parsedKind : StoveKind.No_Stove;
            int.TryParse(powerLevels, out this.powerLevels);
            this.hasBoost = hasBoost;
            int.TryParse(zones, out this.zones);
            this.pots = pots;
            this.metrics = metrics;
        }
        #endregion

        #region Properties


        StoveKind kind;

        /// <summary>
        /// property Kind
        /// </summary>
        public StoveKind Kind
        {
            get { return kind; }
            set { kind = value; }

        }


        bool hasBoost;

        /// <summary>
        /// property HasBoost
        /// </summary>
        public bool HasBoost
        {
            get { return hasBoost; }
            set { hasBoost = value; }

        }


        int powerLevels;

        /// <summary>
        /// property PowerLevels
        /// </summary>
        public int PowerLevels
        {
            get { return powerLevels; }
            set { powerLevels = value; }

        }


        ControlKind control;

        /// <summary>
        /// property Control
        /// </summary>
        public ControlKind Control
        {
            get { return control; }
            set { control = value; }

        }


        PowerCurve powerCurve;

        /// <summary>
        /// property PowerCurve
        /// </summary>
        public PowerCurve PowerCurve
        {
            get { return powerCurve; }
            set { powerCurve = value; }

        }


        int zones;

        /// <summary>
        /// property Zones: number of cooking zones of the stove
        /// </summary>
        public int Zones
        {
            get { return zones; }
        }


        string pots;

        /// <summary>
        /// property Pots: the pots chosen in the settings
        /// </summary>
        public string Pots
        {
            get { return pots; }
        }


        Metrics metrics;

        /// <summary>
        /// property Metrics: altitude and air pressure of the place
        /// </summary>
        public Metrics Metrics
        {
            get { return metrics; }
        }

        #endregion
    }
}
