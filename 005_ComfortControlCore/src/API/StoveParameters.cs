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
        #endregion

        #region Properties


        StoveKind kind;

        /// <summary>
        /// property Kind
        /// </summary>
        public StoveKind Kind
        {
            set { kind = value; }

        }


        bool hasBoost;

        /// <summary>
        /// property HasBoost
        /// </summary>
        public bool HasBoost
        {
            set { hasBoost = value; }

        }


        int powerLevels;

        /// <summary>
        /// property PowerLevels
        /// </summary>
        public int PowerLevels
        {
            set { powerLevels = value; }

        }


        ControlKind control;

        /// <summary>
        /// property Control
        /// </summary>
        public ControlKind Control
        {
            set { control = value; }

        }


        PowerCurve powerCurve;

        /// <summary>
        /// property PowerCurve
        /// </summary>
        public PowerCurve PowerCurve
        {
            set { powerCurve = value; }

        }


        #endregion
    }
}
