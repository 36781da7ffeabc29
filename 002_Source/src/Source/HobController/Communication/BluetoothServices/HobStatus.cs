namespace HobController.Communication.BluetoothServices
{
    using System;

    public class HobStatus
    {
        private enum States
        {
            /// <summary>
            /// Hob is in standby
            /// </summary>
            Standby = 0,
            /// <summary>
            /// Hob is switched on
            /// </summary>
            On = 1,

            /// <summary>
            /// Indicates if extended control is supported
            /// </summary>
            ExtendedControlIndicator = 2,

            /// <summary>
            /// Hob is paused (consist only of control areas that cook)
            /// </summary>
            Pause = 3,

            /// <summary>
            /// Keylock resprects cooking, recipes and processes
            /// </summary>
            KeyLock = 4,

            /// <summary>
            /// ChildLock is stronger than KeyLock, stop cooking/processes
            /// </summary>
            ChildLock = 5,

            /// <summary>
            /// Error occoured
            /// </summary>
            Error = 6,

            /// <summary>
            /// Chef mode is on
            /// </summary>
            Chef = 7,

            /// <summary>
            /// Hob is in sleep mode
            /// </summary>
            Sleep = 8,

            /// <summary>
            /// Demo mode
            /// </summary>
            Demo = 9,

            /// <summary>
            /// Service menu is activ
            /// </summary>
            ServiceMenu = 10,

            /// <summary>
            /// Swipe protection active or not
            /// </summary>
            SwipeProtection = 11,

            /// <summary>
            /// There are conflicts for changeable control areas
            /// </summary>
            Conflicts = 12
        }

        /// <summary>
        /// Status of a hob that has not reported yet (no flag set)
        /// </summary>
        public static readonly HobStatus Unknown = new HobStatus(new byte[0]);

        private readonly uint _status;

        public bool Standby => ((this._status >> (int)States.Standby) & 0x01) != 0;

        public bool On => ((this._status >> (int)States.On) & 0x01) != 0;

        public bool ExtendedControl => ((this._status >> (int)States.ExtendedControlIndicator) & 0x01) != 0;

        public bool Pause => ((this._status >> (int)States.Pause) & 0x01) != 0;

        public bool KeyLock => ((this._status >> (int)States.KeyLock) & 0x01) != 0;

        public bool ChildLock => ((this._status >> (int)States.ChildLock) & 0x01) != 0;

        public bool Error => ((this._status >> (int)States.Error) & 0x01) != 0;

        public bool Chef => ((this._status >> (int)States.Chef) & 0x01) != 0;

        public bool Sleep => ((this._status >> (int)States.Sleep) & 0x01) != 0;

        public bool Demo => ((this._status >> (int)States.Demo) & 0x01) != 0;

        public bool ServiceMenu => ((this._status >> (int)States.ServiceMenu) & 0x01) != 0;

        public bool SwipeProtection => ((this._status >> (int)States.SwipeProtection) & 0x01) != 0;

        public bool Conflicts => ((this._status >> (int)States.Conflicts) & 0x01) != 0;

        public HobStatus(byte[] data)
        {
            if (data.Length != 0)
            {
                this._status = BitConverter.ToUInt16(data, 0);
            }
        }
    }
}
