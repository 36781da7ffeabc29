/*
 * Parses a binary record describing one hob control area into its size, power, position, shape and
 * list of capabilities. All parsing happens in the constructor, which walks the bytes with a
 * running index: one byte each for id, width and height, a two-byte power value, two position
 * bytes, a shape byte, a count byte, then one two-byte code per capability. The properties are
 * plain getters and setters over the parsed fields, so callers can overwrite any value after
 * construction.
 */
namespace HobController.Communication.BluetoothServices
{
    using System;

    /// <summary>
    /// Describes the capabilities of a hob's control area.
    /// </summary>
    public class ControlAreaConfiguration
    {
        /// <summary>
        /// 65536 is 0x10000; Warming1, Warming2 and Warming3 equal this offset plus 1, 2 and 3, so
        /// the level sits in the low 16 bits and the offset marks the family.
        /// </summary>
        private const int WarmingLevelsOffset = 65536;

        /// <summary>
        /// 131072 is 0x20000, twice the warming offset; Booster1 to Booster3 are this offset plus 1
        /// to 3 in the same way.
        /// </summary>
        private const int BoosterLevelsOffset = 131072;

        private byte areaId;

        private byte width;

        private byte height;

        private ushort power;

        private byte positionX;

        private byte positionY;

        /// <summary>
        /// Filled by casting a raw byte, so it can hold a number that matches no named member.
        /// </summary>
        private ControlAreaConfiguration.AreaShape shape;

        /// <summary>
        /// Stays null when the constructor gets fewer than ten bytes; otherwise its length equals
        /// the count byte at offset 8.
        /// </summary>
        private ControlAreaConfiguration.AreaCapability[] capabilities;

        public enum AreaCapability
        {
            /// <summary>
            /// Standard warming level.
            /// </summary>
            Warming = 0,

            /// <summary>
            /// Booster mode/level.
            /// </summary>
            Booster = 1,

            /// <summary>
            /// Cooking/preparation timer.
            /// </summary>
            Timer = 4,

            /// <summary>
            /// Grill mode/level.
            /// </summary>
            Grill = 5,

            /// <summary>
            /// Simmer mode/level.
            /// </summary>
            SimmerMode = 6,

            /// <summary>
            /// Melting mode/level.
            /// </summary>
            MeltingMode = 7,

            /// <summary>
            /// Sauce mode/level.
            /// </summary>
            SauceMode = 8,

            /// <summary>
            /// Chef mode/level.
            /// </summary>
            ChefMode = 9,

            /// <summary>
            /// Supports bridging with another control area.
            /// </summary>
            Bridge = 10,

            /// <summary>
            /// Supports fast cooking.
            /// </summary>
            FastCook = 11,

            /// <summary>
            /// Has a sensor (TempProbe)
            /// </summary>
            Sensor = 12,

            /// <summary>
            /// Warming level 1.
            /// </summary>
            Warming1 = 65537,

            /// <summary>
            /// Warming level 2.
            /// </summary>
            Warming2 = 65538,

            /// <summary>
            /// Warming level 3.
            /// </summary>
            Warming3 = 65539,

            /// <summary>
            /// Booster level 1.
            /// </summary>
            Booster1 = 131073,

            /// <summary>
            /// Booster level 2.
            /// </summary>
            Booster2 = 131074,

            /// <summary>
            /// Booster level 3.
            /// </summary>
            Booster3 = 131075
        }

        /// <summary>
        /// Values are read straight from one byte of the record, so any byte other than 0, 1 or 255
        /// gives an unnamed value.
        /// </summary>
        public enum AreaShape
        {
            /// <summary>
            /// The area has a rectectangular shape.
            /// </summary>
            Rectangular = 0,

            /// <summary>
            /// The area has a round shape.
            /// </summary>
            Round = 1,

            /// <summary>
            /// The shape is not recognized.
            /// </summary>
            Unknown = 255
        }

        public byte AreaId
        {
            get
            {
                return this.areaId;
            }

            set
            {
                this.areaId = value;
            }
        }

        public byte Width
        {
            get
            {
                return this.width;
            }

            set
            {
                this.width = value;
            }
        }

        public byte Height
        {
            get
            {
                return this.height;
            }

            set
            {
                this.height = value;
            }
        }

        public ushort Power
        {
            get
            {
                return this.power;
            }

            set
            {
                this.power = value;
            }
        }

        public byte PositionX
        {
            get
            {
                return this.positionX;
            }

            set
            {
                this.positionX = value;
            }
        }

        public byte PositionY
        {
            get
            {
                return this.positionY;
            }

            set
            {
                this.positionY = value;
            }
        }

        public ControlAreaConfiguration.AreaShape Shape
        {
            get
            {
                return this.shape;
            }

            set
            {
                this.shape = value;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so a caller that changes its elements changes this
        /// object's capabilities too.
        /// </summary>
        public ControlAreaConfiguration.AreaCapability[] Capabilities
        {
            get
            {
                return this.capabilities;
            }

            set
            {
                this.capabilities = value;
            }
        }

        /// <summary>
        /// Expected layout: offset 0 area id, 1 width, 2 height, 3 to 4 power, 5 X, 6 Y, 7 shape, 8
        /// capability count, and from 9 onward two bytes per capability code.
        /// </summary>
        public ControlAreaConfiguration(byte[] data)
        {
            // Shorter input returns early and leaves every numeric field zero, Shape as
            // Rectangular (0) and Capabilities null.
            if (data.Length < 10)
            {
                return;
            }

            int index = 0;
            this.areaId = data[index++];
            this.width = data[index++];
            this.height = data[index++];
            // BitConverter uses the platform byte order; on a little-endian machine bytes 0x2C,
            // 0x01 at offsets 3 and 4 give a power of 300.
            this.power = BitConverter.ToUInt16(data, index);
            index += 2;
            this.positionX = data[index++];
            this.positionY = data[index++];
            // The cast does not check the value against the named shapes.
            this.shape = (ControlAreaConfiguration.AreaShape)data[index++];
            // A single byte, so an area can list from 0 to 255 capabilities.
            int capabilityCount = data[index++];
            this.capabilities = new ControlAreaConfiguration.AreaCapability[capabilityCount];
            // Capability codes start at offset 9, so a count of 3 needs at least 9 + 3 × 2 = 15
            // bytes; shorter data returns with the array already allocated and every entry at its
            // default of 0, which is Warming.
            if (data.Length < 9 + (capabilityCount * 2))
            {
                return;
            }

            int capabilityIndex = 0;
            while (capabilityIndex < capabilityCount)
            {
                // Each code takes two bytes, and the index moves past them before the code is
                // matched.
                int capabilityCode = BitConverter.ToUInt16(data, index);
                index += 2;
                // Codes with no matching branch assign nothing, so that slot keeps its default
                // value of 0.
                if (capabilityCode == 0)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Warming;
                }
                else if (capabilityCode == 1)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Booster;
                }
                else if (capabilityCode == 4)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Timer;
                }
                else if (capabilityCode == 5)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Grill;
                }
                else if (capabilityCode == 6)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.SimmerMode;
                }
                else if (capabilityCode == 7)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.MeltingMode;
                }
                else if (capabilityCode == 8)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.SauceMode;
                }
                else if (capabilityCode == 9)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.ChefMode;
                }
                else if (capabilityCode == 10)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Bridge;
                }
                else if (capabilityCode == 11)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.FastCook;
                }
                else if (capabilityCode == 12)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Sensor;
                }
                else if (capabilityCode == 65537)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Warming1;
                }
                else if (capabilityCode == 65538)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Warming2;
                }
                else if (capabilityCode == 65539)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Warming3;
                }
                else if (capabilityCode == 131073)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Booster1;
                }
                else if (capabilityCode == 131074)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Booster2;
                }
                else if (capabilityCode == 131075)
                {
                    this.capabilities[capabilityIndex] = ControlAreaConfiguration.AreaCapability.Booster3;
                }

                // Advances for every code, matched or not, so each slot stays at the same position
                // as its code in the data.
                capabilityIndex++;
            }
        }
    }
}
