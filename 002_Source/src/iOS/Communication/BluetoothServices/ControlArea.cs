/*
 * Base record for a control area: an area id, a level type and a 16-bit level value. HobDevice
 * keeps ControlAreaChange targets keyed by AreaId. A reported status counts as matching only when
 * both its Level and its LevelValue equal the target's.
 */
namespace HobController.Communication.BluetoothServices
{
    public abstract class ControlArea
    {
        public const int SensorBoostLevelValue = 0xff;

        /// <summary>
        /// The values from Boost (0x40) upward name cooking functions. Unknown (0xffff) lies
        /// outside the single-byte range that every other member fits in.
        /// </summary>
        public enum LevelType
        {
            Reserved1 = 0,
            Normalized = 1,
            Linear = 2,
            Reserved2 = 3,
            Power = 4,
            PriorityPower = 5,
            BridgeSlave = 6,
            Boost = 0x40,
            WarmingFunction = 0x41,
            HoldTemperature = 0x42,
            RiceCooking = 0x43,
            BoilWater = 0x44,
            QuickStart = 0x45,
            WarmingPlate = 0x46,
            Pasta = 0x47,
            Frying = 0x48,
            Sensor = 0xFD,
            Unknown = 0xffff
        }

        private byte _areaId;
        public byte AreaId
        {
            get => _areaId;
            set => _areaId = value;
        }
        private LevelType _level;
        public LevelType Level
        {
            get => _level;
            set => _level = value;
        }
        /// <summary>
        /// Unsigned 16-bit, so the range is 0 to 65535.
        /// </summary>
        private ushort _levelValue;
        public ushort LevelValue
        {
            get => _levelValue;
            set => _levelValue = value;
        }
    }
}
