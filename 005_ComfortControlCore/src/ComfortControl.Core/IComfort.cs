/*
 * Defines the contract between a host and a cooking control engine. The host pushes readings in
 * through the supervision calls (temperature, a time value and a connection flag) and reports the
 * stove's actual power back through the feedback calls. It also configures the engine with stove
 * settings and cook process data, and can read the process data back. The engine answers through
 * the events: power requests, time and percent updates, temperature, control state, connection and
 * error messages, and debug information.
 */
using System.Runtime.CompilerServices;

namespace ComfortControl
{
	public interface IComfort
    {
        event OrdinaryMessageEventHandler OrdinaryMessageNotification;
        event PowerRequestNotificationEventHandler PowerRequestNotification;
        event GenericMessageEventHandler ErrorMessageNotification;
        event ConnectionMessageEventHandler ConnectionMessageNotification;
        event TimeNotificationEventHandler CookTimeNotification;
        event TimeNotificationEventHandler TotalTimeNotification;
        event TimeNotificationEventHandler HeatUpTimeNotification;
        event TimeNotificationEventHandler SteamTimeNotification;
        event TimeNotificationEventHandler NextInteractionTimeNotification;
        event PercentNotificationEventHandler PercentNotification;
        event TemperatureNotificationEventHandler TemperatureNotification;
        event ControlStateNotificationEventHandler ControlStateNotification;
        event ControlStartedEventHandler ControlStartedNotification;
        event DebugMessageEventHandler DebugInfoNotification;

        /// <summary>
        /// Takes temperature as a float together with the connection flag, while
        /// TempCurveSupervision takes temperature as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ControlLoopSupervision(float temp, double time, bool connected);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void TempCurveSupervision(double temp, double timestamp);

        /// <summary>
        /// Reports three separate integer levels: power, warming and boost.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void PowerLevelFeedback(int powerLevel, int warmingLevel, int boostLevel);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void PowerPercentFeedback(int percent);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPotOnCooktopChanged(bool state);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetStoveSettings(StoveSettings sts);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetProcessData(CookProcessData cpd);

		[MethodImpl(MethodImplOptions.NoInlining)]
		CookProcessData GetCookProcessData();

		[MethodImpl(MethodImplOptions.NoInlining)]
        void StartControl();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void EndControl();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Init();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SignalStrength(float rssi);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ConnectionLost();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ButtonPressed();

        /// <summary>
        /// Pairs an error id with the host's ErrorHandling choice for that error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ErrorFeedback(int errId, ErrorHandling choice);

        [MethodImpl(MethodImplOptions.NoInlining)]
        string GetVersion(string appVersion);

        [MethodImpl(MethodImplOptions.NoInlining)]
        int GetSampleTime();

        /// <summary>
        /// Read-write integer property, separate from the float rssi that SignalStrength receives.
        /// </summary>
        int RSSI_Value { get; set; }
    }

}
