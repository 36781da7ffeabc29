using System;

namespace ComfortControl.Facade.ControllerEvents
{
    /// <summary>
    /// API representation of a process state controller event
    /// </summary>
    public class Progress : ControllerEvent
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Progress() { }

        #endregion
        #region Properties

        ControllerEventType eventType;

        /// <summary>
        /// Event message type.
        /// </summary>
        public override ControllerEventType EventType
        {
            get { return eventType; }
            set { eventType = value; }

        }

        int percent;

        /// <summary>
        /// Process progress - in percent
        /// </summary>
        public int Percent
        {
            get { return percent; }
            set { percent = value; }

        }
        #endregion

    }
}
