/*
 * Decodes one control area's status record from a raw byte buffer into typed values and a display
 * string. The constructor reads the buffer once, filling the status fields and, when the buffer is
 * long enough, the level members inherited from ControlArea. After that, the public setters can
 * overwrite any decoded value, and HumanReadableState reads the stored state byte again on each
 * access.
 */
namespace HobController.Communication.BluetoothServices
{
    using System;

    public class ControlAreaStatus : ControlArea
    {
        public enum AreaState
        {
            /// <summary>
            /// The extended control is activated, the pot is recognized and the power is on
            /// </summary>
            ExtendedControlOn = 0,

            /// <summary>
            /// Timer to switch off power is started in extended control
            /// </summary>
            ExtendedControlOffTimerStarted = 1,

            /// <summary>
            /// Reserved
            /// </summary>
            Reserved2 = 2,

            /// <summary>
            /// Reserved
            /// </summary>
            Reserved3 = 3,

            /// <summary>
            /// Unknown
            /// </summary>
            Unknown = 255
        }

        private int rhi;

        private bool potOnArea;

        private int temperatureCelsius;

        /// <summary>
        /// Kept as the raw byte rather than an AreaState, so bytes with no named member survive
        /// unchanged.
        /// </summary>
        private byte state;

        public int RHI
        {
            get
            {
                return this.rhi;
            }

            set
            {
                this.rhi = value;
            }
        }

        public bool PotOnArea
        {
            get
            {
                return this.potOnArea;
            }

            set
            {
                this.potOnArea = value;
            }
        }

        public int TemperatureCelsius
        {
            get
            {
                return this.temperatureCelsius;
            }

            set
            {
                this.temperatureCelsius = value;
            }
        }

        public byte State
        {
            get
            {
                return this.state;
            }

            set
            {
                this.state = value;
            }
        }

        public string HumanReadableState
        {
            get
            {
                // Casting a byte to the enum always succeeds, so the discard arm catches every
                // value except 0 to 3. For example, state 7 and state 255 both give "Unknown".
                return ((ControlAreaStatus.AreaState)this.state) switch
                {
                    ControlAreaStatus.AreaState.ExtendedControlOn => "Extended Control On",
                    ControlAreaStatus.AreaState.ExtendedControlOffTimerStarted => "Extended Control Off Timer Started",
                    ControlAreaStatus.AreaState.Reserved2 => "Reserved",
                    ControlAreaStatus.AreaState.Reserved3 => "Reserved",
                    _ => "Unknown",
                };
            }
        }

        public ControlAreaStatus(byte[] data)
        {
            // Ten bytes is the minimum fixed part. A shorter buffer throws, and a null buffer
            // fails on the Length access before any field is set.
            if (data.Length < 10)
            {
                throw new ArgumentException("Data buffer too short.");
            }

            int index = 0;
            // The 16-bit reads use BitConverter, so they follow the machine's byte order.
            this.rhi = BitConverter.ToInt16(data, index);
            index += 2;
            this.AreaId = data[index++];
            this.potOnArea = data[index++] != 0;
            this.state = data[index++];
            this.temperatureCelsius = BitConverter.ToInt16(data, index);
            // Temperature comes from bytes 5 and 6, but the index moves past four bytes, to 9. So
            // the optional level data starts at byte 9, not byte 7.
            index += 4;
            // the level the area runs at follows in the layout of a control area change: level type, level value
            if (data.Length >= index + 3)
            {
                // With a 12-byte buffer, the level type is byte 9 and the value is bytes 10 and
                // 11. With 10 or 11 bytes, the level members keep their defaults.
                this.Level = (LevelType)data[index++];
                this.LevelValue = BitConverter.ToUInt16(data, index);
            }
        }
    }
}
