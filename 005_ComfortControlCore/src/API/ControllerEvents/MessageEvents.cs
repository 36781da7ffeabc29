namespace ComfortControl.Facade.ControllerEvents
{
    /// <summary>
    /// API representation of a message controller event.
    /// </summary>
    public class Message : ControllerEvent
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Message() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Message(Message other)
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


        int id;

        /// <summary>
        /// Message ID
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }

        }


        /// <summary>
        /// Message ID
        /// </summary>
        public int MessageId
        {
            get { return id; }
        }


        int? seconds;

        /// <summary>
        /// Display time in seconds - non-modal
        /// </summary>
        public int? Seconds
        {
            get { return seconds; }
            set { seconds = value; }

        }


        #endregion
    }

    /// <summary>
    /// API representation of an error message controller event.
    /// </summary>
    public class Error : Message
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Error() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Error(Message msg)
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


        public Errorcodes ErrorCode { get; set; }
        #endregion
    }

    /// <summary>
    /// API representation of a connection message controller event.
    /// </summary>
    public class Connection : Message
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Connection() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Connection(Message msg)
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


        public UserMessages UserMessage { get; set; }
        #endregion
    }

    /// <summary>
    /// API representation of an ordinary message controller event.
    /// </summary>
    public class Ordinary : Message
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Ordinary() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected Ordinary(Message msg)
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


        int? powerLevel;

        /// <summary>
        /// property PowerLevel
        /// </summary>
        public int? PowerLevel
        {
            get { return powerLevel; }
            set { powerLevel = value; }

        }


        bool showButton;

        /// <summary>
        /// Show button - has to be confirmed
        /// </summary>
        public bool ShowButton
        {
            get { return showButton; }
            set { showButton = value; }

        }


        bool playSound;

        /// <summary>
        /// Play sound
        /// </summary>
        public bool PlaySound
        {
            get { return playSound; }
            set { playSound = value; }

        }


        UserMessageKind userMessageKind;

        /// <summary>
        /// property UserMessageKind
        /// </summary>
        public UserMessageKind UserMessageKind
        {
            get { return userMessageKind; }
            set { userMessageKind = value; }

        }


        public UserMessages UserMessage { get; set; }
        #endregion
    }
}
