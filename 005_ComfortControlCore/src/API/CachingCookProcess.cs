using ComfortControl.Facade.ControllerEvents;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace ComfortControl.Facade
{
    /// <summary>
    /// A cook process implementation wich caches events for a later controller loop.
    /// </summary>
    public class CachingCookProcess : CookProcess
    {
        #region Members
        DM_State _currentControllerState;
        TimeSpan _currentHeatupTime;
        TimeSpan _currentCookTime;
        TimeSpan _currentSteamTime;
        TimeSpan _currentTotalTime;
        /// <summary>
        /// Null until the first matching notification arrives.
        /// </summary>
        float? _currentTemperature;
        int? _currentPowerLevel;
        int? _currentProgressPercent;
        List<ControllerEvents.Ordinary> _ordinaryMessages;
        #endregion

        #region Constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CachingCookProcess(StoveParameters sp, CookParameters cp, Action<CookProcess, ControllerEvent> controllerEventHandler)
            : base(sp, cp, controllerEventHandler)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CachingCookProcess(StoveParameters sp, CookParameters cp, Action<CookProcess, ControllerEvent> controllerEventHandler, string appVersion)
            : base(sp, cp, controllerEventHandler, appVersion)
        {
        }
        #endregion

        #region Getters/Setters
        /// <summary>
        /// The current overall process state.
        /// </summary>
        public DM_State CurrentControllerState
        {
            get { return _currentControllerState; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentControllerState = value;
            }
        }

        /// <summary>
        /// Recomputed from the cached controller state on every read; nothing is stored separately.
        /// </summary>
        public State CurrentProcessState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ToProcessState(_currentControllerState); }
        }
        /// <summary>
        /// The current heat up time, measured from process start.
        /// </summary>
        public TimeSpan CurrentHeatupTime
        {
            get { return _currentHeatupTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentHeatupTime = value;
            }
        }
        /// <summary>
        /// The current cook time, measured from cook start.
        /// </summary>
        public TimeSpan CurrentCookTime
        {
            get { return _currentCookTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentCookTime = value;
            }
        }
        /// <summary>
        /// The current steam time, measured from steam start.
        /// </summary>
        public TimeSpan CurrentSteamTime
        {
            get { return _currentSteamTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentSteamTime = value;
            }
        }
        /// <summary>
        /// The overall current total time, measured from process start.
        /// </summary>
        public TimeSpan CurrentTotalTime
        {
            get { return _currentTotalTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentTotalTime = value;
            }
        }
        /// <summary>
        /// The current measured pot temperature.
        /// </summary>
        public float? CurrentTemperature
        {
            get { return _currentTemperature; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentTemperature = value;
            }
        }
        /// <summary>
        /// The current stove power level.
        /// </summary>
        public int? CurrentPowerLevel
        {
            get { return _currentPowerLevel; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentPowerLevel = value;
            }
        }
        /// <summary>
        /// The current progress in percent (optional).
        /// </summary>
        public int? CurrentProgressPercent
        {
            get { return _currentProgressPercent; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentProgressPercent = value;
            }
        }
        /// <summary>
        /// The current ordinary evemts
        /// </summary>
        public List<ControllerEvents.Ordinary> OrdinaryMessages
        {
            get { return _ordinaryMessages; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ordinaryMessages = value;
            }
        }
        #endregion

        #region Process event handling
        /// <summary>
        /// Handler method for control state notifications: sets the current control mode.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="ControlStateNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleControlStateNotification(object sender, ControlStateNotificationEventArgs e)
        {
            // The base handler runs first and only then is the state cached, so the cache never
            // runs ahead of the base process.
            base.HandleControlStateNotification(sender, e);
            this.CurrentControllerState = e.State;
            // Entering Cooking resets the cached heat-up time to zero; a later heat-up
            // notification will overwrite it again.
            if (ToProcessState(e.State) == State.Cooking)
            {
                this.CurrentHeatupTime = TimeSpan.FromTicks(0);
            }
        }
        /// <summary>
        /// Handler method for progress percent notifications: stores the value for the UI.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="PercentNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandlePercentNotification(object sender, PercentNotificationEventArgs e)
        {
            base.HandlePercentNotification(sender, e);
            this.CurrentProgressPercent = e.Percent;
        }
        /// <summary>
        /// Handler method for temperature notifications: for now just echoes the value to the UI.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="TemperatureNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleTemperatureNotification(object sender, TemperatureNotificationEventArgs e)
        {
            base.HandleTemperatureNotification(sender, e);
            this.CurrentTemperature = e.Temperature;

        }
        /// <summary>
        /// Handler method for heat up time notifications: just updates the process state. Other time notifications are ignored.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="TimeNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleHeatUpTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            base.HandleHeatUpTimeNotification(sender, e);
            // Time_sec is whole seconds from the controller, e.g. 90 becomes 00:01:30.
            this.CurrentHeatupTime = TimeSpan.FromSeconds(e.Time_sec);
        }
        /// <summary>
        /// Handler method for cook time notifications: ignored for now.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="TimeNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleCookTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            base.HandleCookTimeNotification(sender, e);
            this.CurrentCookTime = TimeSpan.FromSeconds(e.Time_sec);

        }
        /// <summary>
        /// Handler method for steam time notifications: ignored for now.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="TimeNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleSteamTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            base.HandleSteamTimeNotification(sender, e);
            this.CurrentSteamTime = TimeSpan.FromSeconds(e.Time_sec);

        }
        /// <summary>
        /// Handler method for total time notifications: ignored for now.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="TimeNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleTotalTimeNotification(object sender, TimeNotificationEventArgs e)
        {
            base.HandleTotalTimeNotification(sender, e);
            this.CurrentTotalTime = TimeSpan.FromSeconds(e.Time_sec);

        }
        /// <summary>
        /// Handler method for Ordinary Message notifications: caches up to three messages.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="OrdinaryMessageEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleOrdinaryMessageNotification(object sender, OrdinaryMessageEventArgs e)
        {
            base.HandleOrdinaryMessageNotification(sender, e);
            ControllerEvents.Ordinary ordinary = ToOrdinary(e);
            // The list is created lazily with room for three entries and stays null until the
            // first ordinary message.
            List<ControllerEvents.Ordinary> ordinaryMessages = this._ordinaryMessages;
            if (ordinaryMessages == null)
            {
                this.OrdinaryMessages = ordinaryMessages = new List<ControllerEvents.Ordinary>(3);
            }
            // At most three messages are kept; later ones are dropped until Stop clears the list.
            if (ordinaryMessages.Count < 3)
            {
                // Note: this handles the case of requiring two different tags
                if (ordinaryMessages.Count == 0 
                    || ordinaryMessages[0].GetType() != ordinary.GetType())
                {
                    ordinaryMessages.Add(ordinary);                    
                }
            }
        }
        /// <summary>
        /// Handler method for power request notifications: stores the manual power level.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="PowerRequestNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandlePowerRequestNotification(object sender, PowerRequestNotificationEventArgs e)
        {
            base.HandlePowerRequestNotification(sender, e);
            this.CurrentPowerLevel = e.PowerLevel;
        }
        #endregion

        #region Cook Process implementation
        /// <summary>
        /// Stop implementation: clears the cached messages and stops the base process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            // Cleared before being released, so code still holding the old list sees it empty; the
            // next message after Stop then starts a fresh list.
            this._ordinaryMessages?.Clear();
            this.OrdinaryMessages = null;
            // The base process is stopped only after the cache is reset.
            base.Stop();
        }
        #endregion
    }
}
