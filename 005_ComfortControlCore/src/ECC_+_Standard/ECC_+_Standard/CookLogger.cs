using System;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public class LogData
    {
        // header in old style, don't change without change also the logging in CookLogger class!
        public static readonly string HEADER = "Time; Temp; TempController; Gradient; State; TotTime; HeatTime; CookingT; SteamTime; InteractionTime; Percent; Rssi; StoveRssi; PowerLevel; Message; Error; Connection; debugInfo";

        public double Time;
        public float Temp;
        public float TempController;
        public double Gradient;
        public DM_State State;
        public int TotTime;
        public int HeatTime;
        public int CookingT;
        public int SteamTime;
        public int InteractionTime;
        public int Percent;
        public int Rssi;
        public int? StoveRssi;
        public int PowerLevel;
        public string Message;
        public string Error;
        public string Connection;
        public string debugInfo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogData()
        {

        }
    }

    public sealed class CookLogger : IDisposable
    {
        private string _cookLog;
        private string _tempLog;
        private Comfort _controller;
        private TempDataBuffer _buffer;

        private LogData _logData;

        private bool _logStarted = false;

        private bool _appIsForeground = false;

        private DateTime _startTime;

        private string _appVersion;
        private readonly bool IS_BLE_VALUE = false;
        private readonly bool IS_TRIGGER_VALUE = false;

        private bool cookLogInitialised = false;
        private bool tempLogInitialised = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookLogger()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookLogger(string appVersion)
        {
            _appVersion = appVersion;
        }

        private System.IO.StreamWriter _writer;

        /// <summary>
        /// Logger writing the cook log to the given file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookLogger(string appVersion, string path)
        {
            _appVersion = appVersion;
            _cookLog = path;
        }

        /// <summary>
        /// Opens the log file and writes the header
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartLogging()
        {
            _writer = new System.IO.StreamWriter(_cookLog, false);
            _writer.WriteLine("Version; " + _appVersion);
            _writer.WriteLine(LogData.HEADER);
            _startTime = DateTime.Now;
            _logStarted = true;
        }

        /// <summary>
        /// Closes the log file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            _logStarted = false;
            _writer?.Dispose();
            _writer = null;
        }

        // INTERFACE
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTriggerSource(TempDataBuffer buffer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetController(IComfort controller)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartNew(string nameWithoutExtension, bool fullName)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartNew(string basePath)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteSetup()
        {
        }

        /// <summary>
        /// logs the data as found in the controller, i.e. not adapted to the failures
        /// and throws an event on errors or userMessages
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteControllerData()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAppStatus(bool foreground)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setStoveRSSI(int rssi)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteCookLog(string text)
        {
        }

        // INTERFACE
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteControllerData(double time, float temp)
        {
        }

        // INTERFACE
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteStringToLogFile(string text)
        {
        }

        /* on receive new temperature data from buffer */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buffer_BLE_Notification(object sender, TemperatureNotificationEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteLine2TempLog(float temp, bool isControllerTrigger)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_PowerRequestNotification(object sender, PowerRequestNotificationEventArgs pe)
        {
        }

        /// <summary>
        /// Triggered when execution of 100 times program has been passed, has
        /// same good or bad influence on logging as the ble triggered one
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buffer_TemperatureNotification(object sender, TemperatureNotificationEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_OrdinaryMessageNotification(object sender, OrdinaryMessageEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_ConnectionMessageNotification(object sender, GenericMessageEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_ErrorMessageNotification(object sender, GenericMessageEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_CookTimeNotification(object sender, TimeNotificationEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_TotalTimeNotification(object sender, TimeNotificationEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_HeatUpTimeNotification(object sender, TimeNotificationEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_SteamTimeNotification(object sender, TimeNotificationEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_NextInteractionTimeNotification(object sender, TimeNotificationEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_TemperatureNotification(object sender, TemperatureNotificationEventArgs e)
        {
        }

        /* on receive new power percentage data from cooker */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_PercentNotification(object sender, PercentNotificationEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_ControlStateNotification(object sender, ControlStateNotificationEventArgs e)
        {
        }

        /// <summary>
        /// informative messages of internal state changes
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_DebugInfoNotification(object sender, DebugMessageEventArgs e)
        {
        }
    }
}
