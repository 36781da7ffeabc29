/*
 * Physical constants and the event-argument classes that the controller raises. Physics sets its
 * constants once, in its static constructor, including a linear fit from air pressure to boiling
 * temperature. The event-argument types are plain property bags. The logger reads MessageID,
 * Time_sec, Temperature, Gradient, Percent, State, PowerLevel and Message from them.
 */
using System;

namespace ComfortControl
{
    public struct Physics
    {
        // W/(m^2 * K^4)
        public static readonly float STEFAN_BOLTZMANN_CONST;
        // W/(m^2 * K)
        public static readonly float ALPHA_CONVECTION;
        public static readonly float EPSILON_RADIATION;
        // J/(K*kg)
        public static readonly float SPECIFIC_HEAT_CAPACITY_WATER;
        public static readonly float SPECIFIC_HEAT_CAPACITY_IRON;

        /* formula for boiling temperature dependent on height above sea leve,
         * calculated by using linear regression with values provided by the US weather agency */
        public static readonly double COEFF_PRESSURE_BOIL_TEMP;
        public static readonly double OFFSET_PRESSURE_BOIL_TEMP;

        static Physics()
        {
            STEFAN_BOLTZMANN_CONST = 5.670e-8f;
            ALPHA_CONVECTION = 10f;
            EPSILON_RADIATION = 0.1f;
            // Water at 4186 J/(kg K) against iron at 449 means that heating 1 kg of water by 1 K
            // needs about 9.3 times the energy needed for 1 kg of iron.
            SPECIFIC_HEAT_CAPACITY_WATER = 4186f;
            SPECIFIC_HEAT_CAPACITY_IRON = 449f;
            // boiling point in deg C = OFFSET + COEFF * air pressure in mbar (100 deg C at 1013.25 mbar)
            COEFF_PRESSURE_BOIL_TEMP = 0.0277;
            // For example, at 900 mbar the fit gives 71.933 + 0.0277 * 900 = 71.933 + 24.93 =
            // 96.86 deg C.
            OFFSET_PRESSURE_BOIL_TEMP = 71.933;
        }
    }

    /// <summary>
    /// MessageID is a plain int, so one args type can carry UserMessages values for messages and
    /// connection changes as well as raw error numbers. TimeInfo stays null unless a sender sets
    /// it.
    /// </summary>
    public class GenericMessageEventArgs : EventArgs
    {
        int messageID;
        int? timeInfo;

        public int MessageID { get => messageID; set => messageID = value; }
        public int? TimeInfo { get => timeInfo; set => timeInfo = value; }
    }

    public class OrdinaryMessageEventArgs : GenericMessageEventArgs
    {
        int? powerInfo;
        bool showButton;
        bool playSound;
        UserMessageKind messageKind;

        public int? PowerInfo { get => powerInfo; set => powerInfo = value; }
        public bool ShowButton { get => showButton; set => showButton = value; }
        public bool PlaySound { get => playSound; set => playSound = value; }
        public UserMessageKind MessageKind { get => messageKind; set => messageKind = value; }
    }

    public class TimeNotificationEventArgs : EventArgs
    {
        int timeInSec;

        public int Time_sec { get => timeInSec; set => timeInSec = value; }
    }

    public class TemperatureNotificationEventArgs : EventArgs
    {
        float temperature;
        float gradient;
        bool entranceValue;

        /// <summary>
        /// The parameterless form leaves Gradient at 0 and EntranceValue at false permanently,
        /// because those two properties have no setter; only Temperature can be set later.
        /// </summary>
        public TemperatureNotificationEventArgs()
        {
        }

        public TemperatureNotificationEventArgs(float temperature, float gradient, bool entranceValue)
        {
            this.temperature = temperature;
            this.gradient = gradient;
            this.entranceValue = entranceValue;
        }

        public float Gradient { get => gradient; }
        public bool EntranceValue { get => entranceValue; }

        public float Temperature { get => temperature; set => temperature = value; }
    }

    public class PercentNotificationEventArgs : EventArgs
    {
        int percent;

        public int Percent { get => percent; set => percent = value; }
    }

    public class ControlStateNotificationEventArgs : EventArgs
    {
        DM_State state;

        public DM_State State { get => state; set => state = value; }
    }

    public class PowerRequestNotificationEventArgs : EventArgs
    {
        int powerLevel;

        public int PowerLevel { get => powerLevel; set => powerLevel = value; }
    }

    public class DebugMessageEventArgs : EventArgs
    {
        string message;

        public string Message { get => message; set => message = value; }
    }
}
