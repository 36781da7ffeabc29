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
        float? _currentTemperature;
        int? _currentPowerLevel;
        int? _currentProgressPercent;
        List<ControllerEvents.Ordinary> _ordinaryMessages;
        #endregion

        #region Getters/Setters
        /// <summary>
        /// The current overall process state.
        /// </summary>
        public DM_State CurrentControllerState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentControllerState = value;
            }
        }

        public State CurrentProcessState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        /// <summary>
        /// The current heat up time, measured from process start.
        /// </summary>
        public TimeSpan CurrentHeatupTime
        {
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
            this.CurrentControllerState = e.Mode;
            if (e.Mode == DM_State.COOKING)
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
            this.CurrentHeatupTime = TimeSpan.FromSeconds(e.Seconds);
        }
        /// <summary>
        /// Handler method for cook time notifications: ignored for now.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="TimeNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleCookTimeNotification(object sender, TimeNotificationEventArgs e)
        {

        }
        /// <summary>
        /// Handler method for steam time notifications: ignored for now.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="TimeNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleSteamTimeNotification(object sender, TimeNotificationEventArgs e)
        {

        }
        /// <summary>
        /// Handler method for total time notifications: ignored for now.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="TimeNotificationEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleTotalTimeNotification(object sender, TimeNotificationEventArgs e)
        {

        }
        /// <summary>
        /// Handler method for Ordinary Message notifications: caches up to three messages.
        /// </summary>
        /// <param name="sender">The event sender (<see cref="IComfort"/>)</param>
        /// <param name="e">The event arguments (<see cref="OrdinaryMessageEventArgs"/>)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleOrdinaryMessageNotification(object sender, OrdinaryMessageEventArgs e)
        {
            List<ControllerEvents.Ordinary> ordinaryMessages = this._ordinaryMessages;
            if (ordinaryMessages == null)
            {
                this.OrdinaryMessages = ordinaryMessages = new List<ControllerEvents.Ordinary>(3);
            }
            if (ordinaryMessages.Count < 3)
            {
                // Note: this handles the case of requiring two different tags
                if (ordinaryMessages.Count == 0 
                    || ordinaryMessages[0].GetType() != e.Ordinary.GetType())
                {
                    ordinaryMessages.Add(e.Ordinary);                    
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
            this.CurrentPowerLevel = e.Manual;
        }
        #endregion

        #region Cook Process implementation
        /// <summary>
        /// Stop implementation: clears the cached messages and stops the base process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            this._ordinaryMessages?.Clear();
            this.OrdinaryMessages = null;
            base.Stop();
        }
        #endregion
    }
}
