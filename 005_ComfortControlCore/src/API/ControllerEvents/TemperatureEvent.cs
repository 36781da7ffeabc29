namespace ComfortControl.Facade.ControllerEvents
{
    /// <summary>
    /// API representation of a temperature controller event.
    /// </summary>
    public class Temperature : ControllerEvent
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Temperature() { }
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


        float current;

        /// <summary>
        /// property Current
        /// </summary>
        public float Current
        {
            get { return current; }
            set { current = value; }

        }


        #endregion
    }
}
