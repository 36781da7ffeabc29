/*
 * A control layer in which the user, not the controller, picks the power level. ChangePowerLevel
 * reads the level from the shared Core power data before and after the base change. When the state
 * machine is in one of the three low-power states and the level has moved, it asks the shell to
 * show a Reduce or Increase message that carries the new level. InitConstants replaces the delay
 * between level requests with the manual interval. The remaining overrides pass straight to the
 * base class.
 */
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public class ComfortManualControl : ComfortControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortManualControl(ComfortPan inner) : base()
        {
        }

        /// <summary>
        /// The user sets the level: a new level in the cooking phase comes with the message to reduce or increase.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ChangePowerLevel(int newPowerLevel)
        {
            // The level is captured before the base call because that call can change
            // Core.cPow.currentPowerLevel, and the comparison below needs both values.
            int oldLevel = Core.cPow.currentPowerLevel;
            base.ChangePowerLevel(newPowerLevel);
            // The stored level is read back instead of using newPowerLevel. If the base keeps the
            // old level, no message is shown, even when a different level was asked for.
            int level = Core.cPow.currentPowerLevel;
            DM_State state = Core.cState.state;
            // Only these three states count as the cooking phase, so level changes during heating
            // or off are never announced.
            bool cooking = state == DM_State.LowPowerControl || state == DM_State.LowPowerTransientFromHeating || state == DM_State.LowPowerTransientFromOff;
            if (cooking && level != oldLevel)
            {
                // For example, going from 6 to 4 gives Reduce with 4 passed on, and going from 4
                // to 6 gives Increase with 6.
                UserMessages message = level < oldLevel ? UserMessages.Reduce : UserMessages.Increase;
                shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(message, true, false, level));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitConstants()
        {
            // The base constants are set first, so this assignment overrides whatever
            // TIME_NEW_POWER_DELAY the base chose.
            base.InitConstants();
            // the user sets the levels: ask for a new level not more often than this
            Core.timeConst.TIME_NEW_POWER_DELAY = Core.timeConst.TIME_INTERVAL_MANUAL_LEVEL_CHANGE;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExtendedPIDControl()
        {
            base.ExtendedPIDControl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetPIDParameters()
        {
            base.SetPIDParameters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Heating()
        {
            base.SM_ExecuteState_Heating();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerControl()
        {
            base.SM_ExecuteState_LowPowerControl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerTransientFromHeating()
        {
            base.SM_ExecuteState_LowPowerTransientFromHeating();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerTransientFromOff()
        {
            base.SM_ExecuteState_LowPowerTransientFromOff();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerEnterFromOff()
        {
            base.SM_ExecuteState_LowPowerEnterFromOff();
        }
    }
}
