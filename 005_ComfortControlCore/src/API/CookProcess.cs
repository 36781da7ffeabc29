using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using ComfortControl.Facade.ControllerEvents;

namespace ComfortControl.Facade
{
    /// <summary>
    /// <para>
    /// The CookProcess class handles the, well, cook process logic.
    /// </para>
    /// </summary>
    public partial class CookProcess
    {
        #region Members
        readonly IComfort _controller;
        readonly Action<CookProcess, ControllerEvent> _controllerEventHandler;
        readonly CookParameters _cookParameters;
        readonly StoveParameters _stoveParameters;

        /// <summary>
        /// Makes repeated Start calls on one process idempotent as far as event subscription goes.
        /// </summary>
        bool _eventHandlersAttached;

        /// <summary>
        /// Owned by this process. Stop disposes it and clears the field, so logging must be enabled
        /// again before the next run.
        /// </summary>
        CookLogger _cookLogger;

        /// <summary>
        /// Created on the first Start and discarded in Stop, so every Start after a Stop works on a
        /// fresh buffer.
        /// </summary>
        TempDataBuffer _tempDataBuffer;

        string _appVersion;
        #endregion

        #region Constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookProcess(StoveParameters sp, CookParameters cp, Action<CookProcess /* this */, ControllerEvent> controllerEventHandler)
        {
            // Both constructors obtain the controller from ComfortController.Instance with the
            // same stove and cook parameters that are later turned into process data.
            _controller = ComfortController.Instance(sp, cp);
            _stoveParameters = sp;
            _cookParameters = cp;
            _controllerEventHandler = controllerEventHandler;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookProcess(StoveParameters sp,
                           CookParameters cp,
                           Action<CookProcess /* this */, ControllerEvent> controllerEventHandler,
                           string appVersion)
        {
            _controller = ComfortController.Instance(sp, cp);
            _stoveParameters = sp;
            _cookParameters = cp;
            _controllerEventHandler = controllerEventHandler;
            _appVersion = appVersion;
        }
        #endregion

        #region Set Functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAppVersion(string appVersion)
        {
            _appVersion = appVersion;
        }
        #endregion


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableLogging(string version, string path)
        {
            // With no path, the file goes to the log folder, named "TempPushLog_" plus a 12-digit
            // local timestamp from year to second.
            string outputpath = path;
            // if no path is known the logfile will be generated in the log-folder
            if (outputpath == null)
                outputpath = ComfortController.LogPath + "TempPushLog_" + DateTime.Now.ToString("yyMMddHHmmss") + ".csv";

            try
            {
                // Note: Don't forget to dipose it after stopping cook process
                this._cookLogger = new CookLogger(version, outputpath);
                // The logger is started before it is linked to the controller and the trigger
                // source. If this runs before Start, the buffer is still null, and Start hands the
                // logger the buffer once it exists.
                this._cookLogger.StartLogging();
                this._cookLogger.SetController(_controller);
                this._cookLogger.SetTriggerSource(_tempDataBuffer);
            } 
            catch (IOException ioe)
            {
                // A failed log file never stops the cook process. The logger stays null, and the
                // failure only goes to the console.
                this._cookLogger = null;
                Console.WriteLine("Creation of file " + outputpath + " failed!");
                return;
            }
            catch (Exception e)
            {
                this._cookLogger = null;
                Console.WriteLine("Opening sink for log file failed, reason {0}", e.Message);
                return;
            }
        }

        /// <summary>
        /// Start or resume running, scanning for a previous (saved) interrupted session to be started or resumed.
        /// 
        /// The cook process will automatically choose whether to start or resume an interrupted cook process.
        /// 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start(float? firstTemperature = null)
        {
            // Establish a link to the controller events that the class relays
            if (_eventHandlersAttached == false)
            {
                // Skipped after a previous Start without Stop, so handlers are never subscribed
                // twice.
                AttachEventHandlers();
            }

            // Allocate temperature handling facility
            if (_tempDataBuffer == null)
            {
                // The logger may already exist from EnableLogging, so it is pointed at the new
                // buffer here.
                _tempDataBuffer = new TempDataBuffer(_controller, TimeProvider);
                _cookLogger?.SetTriggerSource(_tempDataBuffer);
            }
            
            // Process data is rebuilt from the current parameters on every Start, so changes made
            // between Stop and Start take effect. It must be set before StartControl.
            _controller.SetProcessData(ToProcessData(this._cookParameters, this._stoveParameters));
            _controller.StartControl();
            // The buffer starts after the controller, so stored samples always have a running
            // controller to go to.
            _tempDataBuffer.Start();
            
            if (firstTemperature != null)
            {
                // Fed after the buffer has started so the value is stored rather than dropped.
                // Null skips the initial sample.
                OnNewTemperature((float)firstTemperature);
            }
        }

        /// <summary>
        /// Stop the cooking process. 
        /// 
        /// May temporarily pause a session or clear it (i.e. remove a suspended session) according
        /// to what the CookProcess derived instance chooses as appropriate.
        /// 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Stop()
        {
            // Handlers go first, so anything the controller raises during EndControl is not
            // relayed to the delegate.
            DetachEventHandlers();

            if (_tempDataBuffer != null)
            {
                // The buffer is stopped before the controller ends, so no sample is pushed into a
                // controller that has finished.
                _tempDataBuffer.Stop();
                _tempDataBuffer = null;
            }
            
            _controller.EndControl();

            // In debug builds Stop expects logging to have been enabled. The null-conditional call
            // below still covers release builds.
            Debug.Assert(_cookLogger != null);
            this._cookLogger?.Dispose();
            this._cookLogger = null;
        }

        /// <summary>
        /// Called from the application when measured temperature changes.
        ///
        /// Application maps the source value to a double value, for example, a fake DAC value
        /// between 0.0 and 1024.0
        /// </summary>
        /// <param name="temperature"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnNewTemperature(float temperature)
        {
            // Temperatures arriving before Start or after Stop are dropped, because the buffer is
            // null then.
            _tempDataBuffer?.StoreNewTemperature(temperature);
        }
        /// <summary>
        /// Called from the application when the measured rssi changes.
        /// 
        /// The calling application is responsible for mapping the measured
        /// rssi into the range expected by the backend.
        /// </summary>
        /// <param name="rssi">The rssi value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnNewRssi(int rssi)
        {
            // Forwarded directly to the controller, whether or not the process has been started.
            _controller.SignalStrength(rssi);
        }
        /// <summary>
        /// Called from the application when signal connection is lost.
        /// Called for example when the signal from the pot sensor is lost while transmitting data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnConnectionLost()
        {
            _controller.ConnectionLost();
        }
        #region Button event handling
        /// <summary>
        /// Called from the application when the start button is clicked on
        /// the instructions view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnInstructionButtonClicked()
        {
            _controller.ButtonPressed();
        }
        /// <summary>
        /// Called from the application when error views (any specialization of it):
        /// 
        /// Failure
        /// Error
        /// Warning
        /// 
        /// Acknoledge or Solved button is clicked on.
        /// </summary>
        /// <param name="errorMessageId">The id of the view. Notified earlier by the DM.</param>
        /// <param name="choice">How the error was handled</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnErrorButtonClicked(int errorMessageId, ErrorHandling choice = ErrorHandling.SOLVED)
        {
            // Without an explicit choice the error counts as solved. Passing the id received with
            // the error event ties the answer to that view.
            _controller.ErrorFeedback(errorMessageId, choice);
        }
        #endregion Button event handling

        /// <summary>
        /// Called from the application when the power level changes.
        /// 
        /// Application sends the manual power level, boost power level and warming power level changed.
        /// 
        /// Also called if any of these values is not available or did not change.
        /// </summary>
        /// <param name="powerLevel">The new base manual power level (manual power level)</param>
        /// <param name="warmingLevel">The new warming power level</param>
        /// <param name="boostLevel">The new boost power level</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPowerLevelFeedback(int powerLevel, int warmingLevel, int boostLevel)
        {
            _controller.PowerLevelFeedback(powerLevel, warmingLevel, boostLevel);
        }
        /// <summary>
        /// Called from the application when the power percent changes.
        /// 
        /// If the application does not support returning a power position
        /// (i.e. the power level expressed as an percent) the value -1 can be passed.
        /// </summary>
        /// <param name="powerPercent">The new power percent value or -1 if unkown</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPowerPercentFeedback(int powerPercent)
        {
            // -1 is the agreed value for "position unknown".
            _controller.PowerPercentFeedback(powerPercent);
        }
        /// <summary>
        /// Called from the application to signal whether the cooktop sensor detects a pot on or off the stove.
        /// </summary>
        /// <param name="state">(<c>true</c> if on, <c>false</c> if off stove)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPotOnCooktopChanged(bool state)
        {
            _controller.OnPotOnCooktopChanged(state);
        }
        /// <summary>
        /// Called from the application to pass in the value of the near-range
        /// communication channel (RSSI) over which the stove-top sends the temperature values.
        /// </summary>
        /// <param name="rssi">The value of the rssi channel</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnNewCooktopRssi(int rssi)
        {
            // Written straight to the controller's property. Unlike the pot RSSI in OnNewRssi, no
            // controller method is called.
            _controller.RSSI_Value = rssi;
        }
        
        /// <summary>
        /// Allows the application to retreive the temperature that the cookprocess
        /// thinks it should use to cook the food.
        /// 
        /// Used to store the value for the cook session in order to restart/resume it.
        /// </summary>
        public int? CalculatedTargetTemperature
        {
            // Null when the controller returns no process data. The application stores this to
            // resume a session.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (int?)_controller.GetCookProcessData()?.ModifiedCookTemp_C; }
        }

        #region Process event handling
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleControlStateNotification(object sender, ControlStateNotificationEventArgs e)
        {
            // The event carries both the raw controller state and its mapping to the overall
            // process state.
            Emit(new ControllerState { EventType = ControllerEventType.ControllerState, State = e.State, ProcessState = ToProcessState(e.State) });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandlePercentNotification(object sender, PercentNotificationEventArgs e)
        {
            Emit(new Progress { EventType = ControllerEventType.Progress, Percent = e.Percent });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleTemperatureNotification(object sender, TemperatureNotificationEventArgs e)
        {
            Emit(new Temperature { EventType = ControllerEventType.Temperature, Current = e.Temperature });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleNextInteractionTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            Emit(new NextInteraction { EventType = ControllerEventType.NextInteraction, Seconds = e.Time_sec });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleSteamTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            Emit(new Steam { EventType = ControllerEventType.Steam, Seconds = e.Time_sec });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleHeatUpTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            Emit(new Heatup { EventType = ControllerEventType.Heatup, Seconds = e.Time_sec });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleTotalTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            Emit(new Total { EventType = ControllerEventType.Total, Seconds = e.Time_sec });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleCookTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            Emit(new Cook { EventType = ControllerEventType.Cook, Seconds = e.Time_sec });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleErrorMessageNotification(object sender, GenericMessageEventArgs e)
        {
            // Ids without an Errorcodes name arrive as NO_ERROR, while ID still holds the raw
            // number. Match on ID when the code may be unknown.
            Emit(new Error { EventType = ControllerEventType.Error, ID = e.MessageID, Seconds = e.TimeInfo,
                ErrorCode = Enum.IsDefined(typeof(Errorcodes), e.MessageID) ? (Errorcodes)e.MessageID : Errorcodes.NO_ERROR });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleConnectionMessageNotification(object sender, GenericMessageEventArgs e)
        {
            // As in ToOrdinary, the id is cast to UserMessages without checking that the name
            // exists.
            Emit(new Connection { EventType = ControllerEventType.Connection, ID = e.MessageID, Seconds = e.TimeInfo, UserMessage = (UserMessages)e.MessageID });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleOrdinaryMessageNotification(object sender, OrdinaryMessageEventArgs e)
        {
            Emit(ToOrdinary(e));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandlePowerRequestNotification(object sender, PowerRequestNotificationEventArgs e)
        {
            Emit(new Power { EventType = ControllerEventType.Power, PowerLevel = e.PowerLevel });
        }
        #endregion

        /// <summary>
        /// The overall state of a cook process.
        /// </summary>
        public enum State
        {
            /// <summary>
            /// The numbers are explicit, so existing values keep their meaning when states are
            /// added. Values from 8 to 10 are never produced by ToProcessState.
            /// </summary>
            Undefined = 0,
            Init = 1,
            Heatup = 2,
            Cooking = 3,
            Cooling = 4,
            Pause = 5,
            Offline = 6,
            End = 7,
            Preheat = 8,
            PreheatTimeout = 9,
            Block = 10,
        }
    }
}
