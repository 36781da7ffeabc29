/*
 * Abstract base for the comfort controls that joins ComfortDefault to the IControl contract. It
 * gives subclasses short constant aliases for the DM_State values they switch on, plus a read-only
 * view of the current state held by the core.
 */
namespace ComfortControl
{
    public abstract class ComfortControl : ComfortDefault, IControl
    {
        protected string CONTROL_VERSION;

        // states of the state machine as the controls name them
        protected const DM_State cHeating = DM_State.Heating;
        protected const DM_State cLowPowerControl = DM_State.LowPowerControl;
        protected const DM_State cLowPowerTransientFromOff = DM_State.LowPowerTransientFromOff;
        protected const DM_State cLowPowerEnterFromOff = DM_State.LowPowerEnterFromOff;
        protected const DM_State cLowPowerTransientFromHeating = DM_State.LowPowerTransientFromHeating;
        protected const DM_State cLowPowerEnterFromHeating = DM_State.LowPowerEnterFromHeating;
        protected const DM_State cPowerOffControl = DM_State.PowerOffControl;
        protected const DM_State cCookingEnd = DM_State.CookingEnd;

        /// <summary>
        /// Current state of the state machine
        /// </summary>
        protected DM_State stateMachineState
        {
            // Evaluated on every access, so each read sees whatever Core.cState.state holds at
            // that moment; there is no setter, so this property can never change the state.
            get { return Core.cState.state; }
        }

        protected ComfortControl() : base()
        {
        }
    }
}
