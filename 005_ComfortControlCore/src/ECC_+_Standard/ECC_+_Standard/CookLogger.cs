/*
 * Writes a semicolon-separated cook log with one row per event. LogData is a snapshot that keeps
 * the latest value for each column. Time, percent, temperature and debug events from the
 * controller only update the snapshot. State changes, user messages, errors, connection changes
 * and temperature samples from a TempDataBuffer each write one full row built from the current
 * snapshot. Nothing reaches the file until StartLogging has opened it and written the version and
 * header lines. Row writes and Dispose share one lock, so a row is never written to a writer that
 * is being closed.
 */
using System;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    /// <summary>
    /// The fields run in the same order as the HEADER columns and as the string.Join in
    /// WriteControllerData; all 18 must stay aligned.
    /// </summary>
    public class LogData
    {
        // header in old style, don't change without change also the logging in CookLogger class!
        public static readonly string HEADER = "Time; Temp; TempController; Gradient; State; TotTime; HeatTime; CookingT; SteamTime; InteractionTime; Percent; Rssi; StoveRssi; PowerLevel; Message; Error; Connection; debugInfo";

        /// <summary>
        /// On buffer-triggered rows this is the number of seconds since StartLogging. The public
        /// WriteControllerData(time, temp) takes it from the caller instead.
        /// </summary>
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
        /// <summary>
        /// This field is nullable. string.Join writes a null as an empty column, so the row keeps
        /// its 18 fields.
        /// </summary>
        public int? StoveRssi;
        public int PowerLevel;
        /// <summary>
        /// Message, Error, Connection and debugInfo are cleared after each row, so each value
        /// appears in only one row.
        /// </summary>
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
        /// <summary>
        /// This holds the path of the log file, not log text. StartLogging opens the file at this
        /// path.
        /// </summary>
        private string _cookLog;
        private string _tempLog;
        private Comfort _controller;
        private TempDataBuffer _buffer;

        private LogData _logData;

        /// <summary>
        /// This flag gates WriteCookLog. It stays false until StartLogging and is set back to false
        /// by Dispose under the lock.
        /// </summary>
        private bool _logStarted = false;

        private bool _appIsForeground = false;

        private DateTime _startTime;

        private string _appVersion;
        /// <summary>
        /// Both flags are false, so the two buffer events produce identical rows.
        /// </summary>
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
        /// The lock guards _writer and _logStarted together, so a WriteLine/Flush pair and Dispose
        /// never interleave.
        /// </summary>
        private readonly object _writeLock = new object();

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
            // The false argument overwrites the file: an existing file at the path is truncated,
            // not appended to.
            _writer = new System.IO.StreamWriter(_cookLog, false);
            _writer.WriteLine("Version; " + _appVersion);
            _writer.WriteLine(LogData.HEADER);
            // _startTime is set before _logStarted, so the first row that gets accepted already
            // measures Time from this moment.
            _startTime = DateTime.Now;
            _logStarted = true;
        }

        /// <summary>
        /// Closes the log file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Clearing the flag and the writer inside the lock means a concurrent WriteCookLog
            // either finishes its row first or sees the stopped state and returns.
            lock (_writeLock)
            {
                _logStarted = false;
                // The null-conditional call skips the writer when Dispose runs before StartLogging
                // or runs a second time.
                _writer?.Dispose();
                _writer = null;
            }
        }

        // INTERFACE
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTriggerSource(TempDataBuffer buffer)
        {
            // The handlers are detached from the previous buffer first. Calling this again with
            // the same buffer still leaves exactly one subscription, and passing null only
            // detaches.
            if (_buffer != null)
            {
                _buffer.BLE_Notification -= buffer_BLE_Notification;
                _buffer.TemperatureNotification -= buffer_TemperatureNotification;
            }
            _buffer = buffer;
            if (_buffer != null)
            {
                _buffer.BLE_Notification += buffer_BLE_Notification;
                _buffer.TemperatureNotification += buffer_TemperatureNotification;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetController(IComfort controller)
        {
            // The cast gives null for an IComfort that is not a Comfort. The events are still
            // subscribed through the interface, and the Rssi column then falls back to 0.
            _controller = controller as Comfort;
            // A fresh snapshot resets every column to its default. The controller handlers below
            // dereference _logData, which is non-null once this line has run.
            _logData = new LogData();
            // Ordinary-message, connection, error and control-state events write a full row. Power
            // writes its own short line. The other events only update the snapshot for the next
            // row.
            controller.OrdinaryMessageNotification += _controller_OrdinaryMessageNotification;
            controller.PowerRequestNotification += _controller_PowerRequestNotification;
            controller.ErrorMessageNotification += _controller_ErrorMessageNotification;
            controller.ConnectionMessageNotification += _controller_ConnectionMessageNotification;
            controller.CookTimeNotification += _controller_CookTimeNotification;
            controller.TotalTimeNotification += _controller_TotalTimeNotification;
            controller.HeatUpTimeNotification += _controller_HeatUpTimeNotification;
            controller.SteamTimeNotification += _controller_SteamTimeNotification;
            controller.NextInteractionTimeNotification += _controller_NextInteractionTimeNotification;
            controller.PercentNotification += _controller_PercentNotification;
            controller.TemperatureNotification += _controller_TemperatureNotification;
            controller.ControlStateNotification += _controller_ControlStateNotification;
            controller.DebugInfoNotification += _controller_DebugInfoNotification;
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
            if (_logData == null)
            {
                return;
            }
            LogData d = _logData;
            // RSSI is read from the controller on each row rather than delivered by an event.
            _logData.Rssi = _controller?.RSSI_Value ?? 0;
            // Each number column has fixed decimals: Time has 1, the temperatures 2 and Gradient
            // 3, so a Time of 12.345 prints as 12.3 using the current culture's decimal mark. The
            // State enum prints by name.
            WriteCookLog(string.Join("; ", d.Time.ToString("F1"), d.Temp.ToString("F2"), d.TempController.ToString("F2"), d.Gradient.ToString("F3"), d.State,
                d.TotTime, d.HeatTime, d.CookingT, d.SteamTime, d.InteractionTime, d.Percent, d.Rssi, d.StoveRssi, d.PowerLevel, d.Message, d.Error, d.Connection, d.debugInfo));
            // a message, an error, a connection change or a debug info is written once
            _logData.Message = null;
            _logData.Error = null;
            _logData.Connection = null;
            _logData.debugInfo = null;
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
            // The check and the write sit under one lock so that Dispose cannot close the writer
            // between them.
            lock (_writeLock)
            {
                if (!_logStarted || _writer == null)
                {
                    return;
                }
                _writer.WriteLine(text);
                // Flushing after each row keeps the file complete up to the last row even if
                // Dispose is never reached.
                _writer.Flush();
            }
        }

        // INTERFACE
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteControllerData(double time, float temp)
        {
            // The snapshot is created on demand, so this entry point also works before
            // SetController.
            if (_logData == null)
            {
                _logData = new LogData();
            }
            _logData.Time = time;
            _logData.Temp = temp;
            WriteControllerData();
        }

        // INTERFACE
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteStringToLogFile(string text)
        {
            // Raw text bypasses the snapshot and the column format. Like rows, it is dropped
            // before StartLogging and after Dispose.
            WriteCookLog(text);
        }

        /* on receive new temperature data from buffer */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buffer_BLE_Notification(object sender, TemperatureNotificationEventArgs e)
        {
            WriteLine2TempLog(e.Temperature, IS_BLE_VALUE);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteLine2TempLog(float temp, bool isControllerTrigger)
        {
            if (_logData == null)
            {
                _logData = new LogData();
            }
            // Elapsed seconds since StartLogging; for example, 75.26 s appears as 75.3 in the Time
            // column.
            _logData.Time = (DateTime.Now - _startTime).TotalSeconds;
            _logData.Temp = temp;
            WriteControllerData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_PowerRequestNotification(object sender, PowerRequestNotificationEventArgs pe)
        {
            // The level is stored for later rows, and a separate two-field line such as "Power; 7"
            // is written that does not follow the header columns.
            _logData.PowerLevel = pe.PowerLevel;
            WriteCookLog("Power; " + pe.PowerLevel);
        }

        /// <summary>
        /// Triggered when execution of 100 times program has been passed, has
        /// same good or bad influence on logging as the ble triggered one
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buffer_TemperatureNotification(object sender, TemperatureNotificationEventArgs e)
        {
            WriteLine2TempLog(e.Temperature, IS_TRIGGER_VALUE);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_OrdinaryMessageNotification(object sender, OrdinaryMessageEventArgs e)
        {
            // MessageID is cast to UserMessages, so the column shows the enum name. An ID with no
            // matching name prints as its number.
            _logData.Message = ((UserMessages)e.MessageID).ToString();
            WriteControllerData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_ConnectionMessageNotification(object sender, GenericMessageEventArgs e)
        {
            _logData.Connection = ((UserMessages)e.MessageID).ToString();
            WriteControllerData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_ErrorMessageNotification(object sender, GenericMessageEventArgs e)
        {
            // Errors are logged as raw numbers, unlike messages and connection changes, which
            // print UserMessages names.
            _logData.Error = e.MessageID.ToString();
            WriteControllerData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_CookTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            // Time events only update the snapshot. The value shows up in the next row that a
            // state, message, error, connection or temperature event writes.
            _logData.CookingT = e.Time_sec;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_TotalTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            _logData.TotTime = e.Time_sec;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_HeatUpTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            _logData.HeatTime = e.Time_sec;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_SteamTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            _logData.SteamTime = e.Time_sec;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_NextInteractionTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            _logData.InteractionTime = e.Time_sec;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_TemperatureNotification(object sender, TemperatureNotificationEventArgs e)
        {
            // The controller's own temperature goes in a separate column from Temp, which holds
            // the buffer sample or the caller's value.
            _logData.TempController = e.Temperature;
            _logData.Gradient = e.Gradient;
        }

        /* on receive new power percentage data from cooker */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_PercentNotification(object sender, PercentNotificationEventArgs e)
        {
            _logData.Percent = e.Percent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_ControlStateNotification(object sender, ControlStateNotificationEventArgs e)
        {
            // A state change writes a row immediately, so each transition is recorded together
            // with the values current at that moment.
            _logData.State = e.State;
            WriteControllerData();
        }

        /// <summary>
        /// informative messages of internal state changes
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _controller_DebugInfoNotification(object sender, DebugMessageEventArgs e)
        {
            // The text is stored here, written with the next row and then cleared.
            _logData.debugInfo = e.Message;
        }
    }
}
