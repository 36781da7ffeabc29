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
    }

    public class GenericMessageEventArgs : EventArgs
    {
        int messageID;
        int? timeInfo;

        public int MessageID { set => messageID = value; }
        public int? TimeInfo { set => timeInfo = value; }
    }

    public class OrdinaryMessageEventArgs : GenericMessageEventArgs
    {
        int? powerInfo;
        bool showButton;
        bool playSound;
        UserMessageKind messageKind;

        public int? PowerInfo { set => powerInfo = value; }
        public bool ShowButton { set => showButton = value; }
        public bool PlaySound { set => playSound = value; }
        public UserMessageKind MessageKind { set => messageKind = value; }
    }

    public class TimeNotificationEventArgs : EventArgs
    {
        int timeInSec;

        public int Time_sec { set => timeInSec = value; }
    }

    public class TemperatureNotificationEventArgs : EventArgs
    {
        float temperature;

        public float Temperature { set => temperature = value; }
    }

    public class PercentNotificationEventArgs : EventArgs
    {
        int percent;

        public int Percent { set => percent = value; }
    }

    public class ControlStateNotificationEventArgs : EventArgs
    {
        DM_State state;

        public DM_State State { set => state = value; }
    }

    public class PowerRequestNotificationEventArgs : EventArgs
    {
        int powerLevel;

        public int PowerLevel { set => powerLevel = value; }
    }

    public class DebugMessageEventArgs : EventArgs
    {
        string message;

        public string Message { set => message = value; }
    }
}
