using System;

namespace ComfortControl.Facade.ControllerEvents
{
    /// <summary>
    /// API representation of a time controller event.
    /// </summary>
    public class Time : ControllerEvent
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Time() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Time(Time other)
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


        int seconds;

        /// <summary>
        /// time in seconds
        /// </summary>
        public int Seconds
        {
            get { return seconds; }
            set { seconds = value; }

        }


        public TimeSpan TimeSpan { get { return TimeSpan.FromSeconds(seconds); } }
        #endregion
    }

    /// <summary>
    /// API representation of a heatup time controller event.
    /// </summary>
    public class Heatup : Time
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Heatup() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Heatup(Time time)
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


        #endregion
    }

    /// <summary>
    /// API representation of a cooking (simmering) time controller event.
    /// </summary>
    public class Cook : Time
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Cook() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Cook(Time time)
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


        #endregion
    }

    /// <summary>
    /// API representation of a steaming time controller event.
    /// </summary>
    public class Steam : Time
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Steam() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Steam(Time time)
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


        #endregion
    }

    /// <summary>
    /// API representation of a remaining time controller event.
    /// </summary>
    public class Total : Time
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Total() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Total(Time time)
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


        #endregion
    }

    /// <summary>
    /// API representation of a time to next stove-user-interaction controller event.
    /// </summary>
    public class NextInteraction : Time
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NextInteraction() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected NextInteraction(Time time)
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


        #endregion
    }
}
