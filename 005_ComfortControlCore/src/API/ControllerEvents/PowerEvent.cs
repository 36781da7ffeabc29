namespace ComfortControl.Facade.ControllerEvents
{
    /// <summary>
    /// API representation of a power controller event.
    /// </summary>
    public class Power : ControllerEvent
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Power() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Power(Power other)
        {
        }
        #endregion

        #region Properties


        ControllerEventType eventType;

        /// <summary>
        /// property EventType
        /// </summary>
        public override ControllerEventType EventType
        {
            get { return eventType; }
            set { eventType = value; }

        }


        int powerLevel;

        /// <summary>
        /// property PowerLevel
        /// </summary>
        public int PowerLevel
        {
            get { return powerLevel; }
            set { powerLevel = value; }

        }


        #endregion
    }
}
