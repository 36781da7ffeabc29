namespace HobController.Communication.BluetoothServices
{
    using System;

    /// <summary>
    /// Describes the capabilities of a hob's control area.
    /// </summary>
    public class ControlAreaConfiguration
    {
        private const int WarmingLevelsOffset = 65536;

        private const int BoosterLevelsOffset = 131072;

        private byte areaId;

        private byte width;

        private byte height;

        private ushort power;

        private byte positionX;

        private byte positionY;

        private ControlAreaConfiguration.AreaShape shape;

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

        public ControlAreaConfiguration(byte[] data)
        {
            if (data.Length < 10)
            {
                return;
            }

            int index = 0;
            this.areaId = data[index++];
            this.width = data[index++];
            this.height = data[index++];
            this.power = BitConverter.ToUInt16(data, index);
            index += 2;
            this.positionX = data[index++];
            this.positionY = data[index++];
            this.shape = (ControlAreaConfiguration.AreaShape)data[index++];
            int num = data[index++];
            this.capabilities = new ControlAreaConfiguration.AreaCapability[num];
            if (data.Length < 9 + (num * 2))
            {
                return;
            }

            int num2 = 0;
            while (num2 < num)
            {
                int num3 = BitConverter.ToUInt16(data, index);
                index += 2;
                if (num3 == 0)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Warming;
                }
                else if (num3 == 1)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Booster;
                }
                else if (num3 == 4)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Timer;
                }
                else if (num3 == 5)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Grill;
                }
                else if (num3 == 6)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.SimmerMode;
                }
                else if (num3 == 7)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.MeltingMode;
                }
                else if (num3 == 8)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.SauceMode;
                }
                else if (num3 == 9)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.ChefMode;
                }
                else if (num3 == 10)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Bridge;
                }
                else if (num3 == 11)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.FastCook;
                }
                else if (num3 == 12)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Sensor;
                }
                else if (num3 == 65537)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Warming1;
                }
                else if (num3 == 65538)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Warming2;
                }
                else if (num3 == 65539)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Warming3;
                }
                else if (num3 == 131073)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Booster1;
                }
                else if (num3 == 131074)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Booster2;
                }
                else if (num3 == 131075)
                {
                    this.capabilities[num2] = ControlAreaConfiguration.AreaCapability.Booster3;
                }

                num2++;
            }
        }
    }
}
