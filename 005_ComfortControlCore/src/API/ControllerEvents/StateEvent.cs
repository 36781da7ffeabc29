namespace ComfortControl.Facade.ControllerEvents
{
    /// <summary>
    /// API representation of a controller-state controller event.
    /// </summary>
    public class ControllerState : ControllerEvent
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ControllerState() { }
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


        DM_State state;

        /// <summary>
        /// property State
        /// </summary>
        public DM_State State
        {
            get { return state; }
            set { state = value; }

        }


        public CookProcess.State ProcessState { get; set; }
        #endregion
    }
}
