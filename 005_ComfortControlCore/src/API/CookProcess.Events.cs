/*
 * Links the controller's notification events to this process's handlers and hands controller
 * events, stamped with the time provider's local time, to the process's delegate.
 * AttachEventHandlers and DetachEventHandlers add and remove the same twelve handlers and keep
 * _eventHandlersAttached in step with them. StopClicked pauses the controller through its error
 * feedback, while EndByUser stops the process. Static helpers turn an ordinary message into its
 * API event, a controller state into the overall process state, and cook and stove parameters into
 * the controller's process data.
 */
using System;
using ComfortControl.Facade.ControllerEvents;

namespace ComfortControl.Facade
{
    /// <summary>
    /// The CookProcess part that links the controller events to the process's delegate.
    /// </summary>
    public partial class CookProcess
    {
        /// <summary>
        /// Source of the time and the sample timer (the system clock unless set before Start).
        /// </summary>
        public TimeProvider TimeProvider { get; set; } = TimeProvider.System;

        /// <summary>
        /// Why the user ends the cook process.
        /// </summary>
        public enum StopReason
        {
            Cancel
        }

        /// <summary>
        /// Called from the application when the user clicks stop: the controller pauses (stove off)
        /// until the user ends the process (<see cref="EndByUser"/>) or resumes it (<see cref="OnErrorButtonClicked"/>).
        /// </summary>
        public void StopClicked()
        {
            // Only reports the pause to the controller: handlers stay attached, so the
            // controller's events keep reaching the delegate while paused.
            _controller.ErrorFeedback(0, ErrorHandling.PAUSED);
        }

        /// <summary>
        /// Called from the application when the user ends the cook process.
        /// </summary>
        public void EndByUser(StopReason reason)
        {
            Stop();
        }

        /// <summary>
        /// Every += here needs its -= in DetachEventHandlers, or that handler stays subscribed
        /// after detaching; calling this twice without detaching subscribes each handler twice, so
        /// each event would be handled twice.
        /// </summary>
        void AttachEventHandlers()
        {
            _controller.ControlStateNotification += HandleControlStateNotification;
            _controller.PercentNotification += HandlePercentNotification;
            _controller.TemperatureNotification += HandleTemperatureNotification;
            _controller.NextInteractionTimeNotification += HandleNextInteractionTimeNotification;
            _controller.SteamTimeNotification += HandleSteamTimeNotification;
            _controller.HeatUpTimeNotification += HandleHeatUpTimeNotification;
            _controller.TotalTimeNotification += HandleTotalTimeNotification;
            _controller.CookTimeNotification += HandleCookTimeNotification;
            _controller.ErrorMessageNotification += HandleErrorMessageNotification;
            _controller.ConnectionMessageNotification += HandleConnectionMessageNotification;
            _controller.OrdinaryMessageNotification += HandleOrdinaryMessageNotification;
            _controller.PowerRequestNotification += HandlePowerRequestNotification;
            _eventHandlersAttached = true;
        }

        void DetachEventHandlers()
        {
            _controller.ControlStateNotification -= HandleControlStateNotification;
            _controller.PercentNotification -= HandlePercentNotification;
            _controller.TemperatureNotification -= HandleTemperatureNotification;
            _controller.NextInteractionTimeNotification -= HandleNextInteractionTimeNotification;
            _controller.SteamTimeNotification -= HandleSteamTimeNotification;
            _controller.HeatUpTimeNotification -= HandleHeatUpTimeNotification;
            _controller.TotalTimeNotification -= HandleTotalTimeNotification;
            _controller.CookTimeNotification -= HandleCookTimeNotification;
            _controller.ErrorMessageNotification -= HandleErrorMessageNotification;
            _controller.ConnectionMessageNotification -= HandleConnectionMessageNotification;
            _controller.OrdinaryMessageNotification -= HandleOrdinaryMessageNotification;
            _controller.PowerRequestNotification -= HandlePowerRequestNotification;
            _eventHandlersAttached = false;
        }

        /// <summary>
        /// Passes a controller event to the delegate of the process.
        /// </summary>
        protected void Emit(ControllerEvent controllerEvent)
        {
            // The timestamp is set here, just before the delegate runs, so every emitted event
            // carries the provider's time; a provider set for tests controls it, and .DateTime
            // keeps the local clock time without its offset.
            controllerEvent.Timestamp = TimeProvider.GetLocalNow().DateTime;
            // With no delegate set, the event is dropped.
            _controllerEventHandler?.Invoke(this, controllerEvent);
        }

        /// <summary>
        /// The API event of an ordinary message.
        /// </summary>
        protected static Ordinary ToOrdinary(OrdinaryMessageEventArgs e)
        {
            // ID and UserMessage carry the same message number; a number with no named
            // UserMessages value still casts, as an unnamed enum value.
            return new Ordinary
            {
                EventType = ControllerEventType.Ordinary,
                ID = e.MessageID,
                Seconds = e.TimeInfo,
                PowerLevel = e.PowerInfo,
                ShowButton = e.ShowButton,
                PlaySound = e.PlaySound,
                UserMessageKind = e.MessageKind,
                UserMessage = (UserMessages)e.MessageID
            };
        }

        /// <summary>
        /// The overall process state of a controller state.
        /// </summary>
        public static State ToProcessState(DM_State state)
        {
            // Several controller states collapse into one process state; any DM_State not listed
            // below maps to Undefined.
            switch (state)
            {
                case DM_State.Init:
                case DM_State.Ready:
                    return State.Init;
                case DM_State.Heating:
                    return State.Heatup;
                case DM_State.LowPowerEnterFromHeating:
                case DM_State.LowPowerEnterFromOff:
                case DM_State.LowPowerTransientFromHeating:
                case DM_State.LowPowerTransientFromOff:
                case DM_State.LowPowerControl:
                // Low-power and power-off controller states both count as Cooking for the process.
                case DM_State.PowerOffEnter:
                case DM_State.PowerOffTransient:
                case DM_State.PowerOffControl:
                    return State.Cooking;
                case DM_State.SteamingEnter:
                case DM_State.SteamingControl:
                case DM_State.WaitForPressureless:
                    return State.Cooling;
                // Taking the pot off the stove and a user pause both show as Pause.
                case DM_State.OffTheStove:
                case DM_State.Pause:
                    return State.Pause;
                case DM_State.Offline:
                    return State.Offline;
                case DM_State.CookingEnd:
                case DM_State.Terminate:
                    return State.End;
                default:
                    return State.Undefined;
            }
        }

        /// <summary>
        /// The controller's cooking process data of the cook parameters and the stove parameters.
        /// </summary>
        static CookProcessData ToProcessData(CookParameters cp, StoveParameters sp)
        {
            // Without stove parameters there are no metrics: altitude comes only from the cook
            // parameters and air pressure falls back to 1013 mbar.
            Metrics metrics = sp != null ? sp.Metrics : null;
            // cp must not be null, as its members are read directly. A nonzero cp.Altitude wins;
            // zero falls back to the metrics altitude, truncated by the cast (450.7 m gives 450).
            // Air pressure is rounded (987.6 gives 988). CookTime_min is fractional (90 s gives
            // 1.5). A missing add point becomes FromBeginning, and a missing soft cook time
            // becomes its type's default.
            return new CookProcessData
            {
                CookTemp_C = cp.Temperature,
                OrigCookTemp_C = cp.Temperature,
                CookTime = cp.CookTime,
                CookTime_min = (float)cp.CookTime.TotalMinutes,
                SoftCookTime = cp.SoftCookTime.GetValueOrDefault(),
                UserCookTime = cp.UserCookTime,
                VolumeFactor = cp.VolumeFactor,
                FoodAmount = cp.PotFilling,
                Foodkind = cp.FoodKind,
                CookStrategy = cp.CookStrategy,
                AddFood = cp.AddPoint ?? FoodAddingPoint.FromBeginning,
                HotStart = cp.HotStart,
                CoolingBehaviour = cp.Cooling,
                UseSieve = cp.Sieve,
                HeatPower_percent = cp.MaxHeat,
                HeightAboveSeaLevel_m = cp.Altitude != 0 || metrics == null ? cp.Altitude : (int)metrics.Altitude,
                AirPressure_mbar = metrics != null ? (int)Math.Round(metrics.AirPressure) : 1013,
                Potsize = cp.PotSize,
                Pottype = ComfortController.PotTypeOf(cp),
                FoamOrSwell = cp.FoamOrSwell
            };
        }
    }
}
