using HobController.Communication.BluetoothServices;

namespace HobController.Communication
{
    public enum ParameterResultType
    {
        Ok,
        InvalidLevelType,
        ValueOutOfRange
    }

    public class ParameterResult
    {
        public ParameterResultType Result { get; }

        public ParameterResult(ParameterResultType result)
        {
            Result = result;
        }
    }

    /// <summary>
    /// The ranges a hob accepts for a control area change, per level type
    /// </summary>
    public static class HobRestrictions
    {
        /// <summary>
        /// Highest value of a level given in percent (normalized and sensor levels)
        /// </summary>
        public const ushort MaxPercent = 100;

        /// <summary>
        /// Highest booster and warming level (Booster1..3, Warming1..3)
        /// </summary>
        public const ushort MaxFunctionLevel = 3;

        public static ParameterResult ValidateParameters(ControlArea.LevelType level, ushort levelValue)
        {
            switch (level)
            {
                case ControlArea.LevelType.Reserved1:
                case ControlArea.LevelType.Reserved2:
                case ControlArea.LevelType.Unknown:
                    return new ParameterResult(ParameterResultType.InvalidLevelType);
                case ControlArea.LevelType.Normalized:
                    return Range(levelValue <= MaxPercent);
                case ControlArea.LevelType.Sensor:
                    return Range(levelValue <= MaxPercent || levelValue == ControlArea.SensorBoostLevelValue);
                case ControlArea.LevelType.Boost:
                case ControlArea.LevelType.WarmingFunction:
                    return Range(levelValue <= MaxFunctionLevel);
                default:
                    return new ParameterResult(ParameterResultType.Ok);
            }
        }

        private static ParameterResult Range(bool inRange)
        {
            return new ParameterResult(inRange ? ParameterResultType.Ok : ParameterResultType.ValueOutOfRange);
        }
    }
}
