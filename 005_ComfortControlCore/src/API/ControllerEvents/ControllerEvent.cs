using System;

namespace ComfortControl.Facade.ControllerEvents
{
    /// <summary>
    /// API representation of a controller event.
    /// </summary>
    public abstract class ControllerEvent
    {

        #region Constructors

        /// <summary>
        /// Constructor - use derived class
        /// </summary>
        protected ControllerEvent() { }
        #endregion

        #region Properties


        System.DateTime timestamp;

        /// <summary>
        /// property Timestamp
        /// </summary>
        public System.DateTime Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }

        }


        public abstract ControllerEventType EventType { get; set; }
        #endregion
    }
}
