namespace HobController.Communication.BluetoothServices
{
    public class StatusMessage
    {
        public enum Message
        {
            // message is unknown
            Unknown = 0,

            /// <summary>
            /// automatic is active but selected level is not valid in extendw control management
            /// </summary>
            LevelNotValid = 1,

            /// <summary>
            /// selek level type is not valid in extend control management
            /// </summary>
            LevelTypeNotValid = 2,

            /// <summary>
            /// Action (normal or bridge) not supported for that control area
            /// </summary>
            ActionNotSupported = 3,

            /// <summary>
            /// Bridge is active but not extended control
            /// </summary>
            ExtendedControlNotActive = 4,

            /// <summary>
            /// Not allowed whithout special control
            /// </summary>
            OperationNotPermitted = 5,

            /// <summary>
            /// Extended control configuration does not match control area configuration length
            /// </summary>
            InvalidPayloadLength = 6,

            /// <summary>
            /// Bridge is active but not extended control
            /// </summary>
            ExtendedControlNotActiveWhileBridgeIsActive = 7
        }

        public enum Source
        {
            ControlArea = 0,

            TouchControl = 250,

            Generator = 251,

            Bluetooth = 252,

            Unknown = 255
        }

        private Message messageId;

        private Source source;

        private int areaId;

        public Message MessageId
        {
            get
            {
                return this.messageId;
            }

            private set
            {
                this.messageId = value;
            }
        }

        public Source MessageSource
        {
            get
            {
                return this.source;
            }

            private set
            {
                this.source = value;
            }
        }

        public int AreaId
        {
            get
            {
                return this.areaId;
            }

            private set
            {
                this.areaId = value;
            }
        }

        public StatusMessage(byte[] data)
        {
        }
    }
}
