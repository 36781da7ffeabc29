/*
 * Auto-mode comfort control built on ComfortControl; apart from StateMachine and the field reset
 * in InitConstants, each override here simply forwards to the base implementation. StateMachine
 * reads the current state through the inherited stateMachineState property. It routes the eight
 * known states to their virtual SM_ExecuteState_ handlers and leaves every other state to
 * base.StateMachine. The two feedback entry points are marked Synchronized, so calls into them on
 * one instance run one at a time.
 */
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    /// <summary>
    /// Comfort version of auto control.
    /// Using ComfortPan
    /// </summary>
    public class ComfortAutoControl : ComfortControl
    {
        int oldPowerLevel;

        public ComfortAutoControl(ComfortPan inner) : base()
        {     
        }


        public override void InitConstants()
        {
            // Reset to 0 here, before the base constants are initialised.
            oldPowerLevel = 0;
            base.InitConstants();
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Synchronized on an instance method locks this object, so this call and
        /// PowerLevelFeedback never overlap on the same instance, and the base handler runs
        /// entirely inside that lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void PowerPercentFeedback(int percent)
        {
            base.PowerPercentFeedback(percent);
        }

        private void AssessStoveFeedback(bool expectedTransition, int newPowerLevel)
        {   
        }

        /// <summary>
        /// Shares the instance lock with PowerPercentFeedback, so a power-level update cannot
        /// interleave with a power-percent update on the same control.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void PowerLevelFeedback(int powerLevel, int warmingLevel, int boostLevel)
        {
            base.PowerLevelFeedback(powerLevel, warmingLevel, boostLevel);
        }

        public override void SignalStrength(float signalStrength)
        {
            base.SignalStrength(signalStrength);
        }

        /// <summary>
        /// Dispatches on the state as read from stateMachineState at the moment of the switch,
        /// which is the value held by the core rather than a copy kept by this class.
        /// </summary>
        public override void StateMachine()
        {
            // general switch which picks the relevant state execution
            switch (stateMachineState)
            {
                // Each case calls the virtual handler rather than the base one directly, so a
                // subclass that overrides a handler changes what this switch runs; in this class
                // every handler forwards to base.
                case cHeating:
                    SM_ExecuteState_Heating();
                    break;
                case cLowPowerControl:
                    SM_ExecuteState_LowPowerControl();
                    break;
                case cLowPowerTransientFromOff:
                    SM_ExecuteState_LowPowerTransientFromOff();
                    break;
                case cLowPowerEnterFromOff:
                    SM_ExecuteState_LowPowerEnterFromOff();
                    break;
                case cLowPowerTransientFromHeating:
                    SM_ExecuteState_LowPowerTransientFromHeating();
                    break;
                case cLowPowerEnterFromHeating:
                    SM_ExecuteState_LowPowerEnterFromHeating();
                    break;
                case cPowerOffControl:
                    SM_ExecuteState_PowerOffControl();
                    break;
                case cCookingEnd:
                    SM_ExecuteState_CookingEnd();
                    break;
                // Any state outside the eight aliased constants goes to base.StateMachine; for
                // example, a DM_State value other than Heating, the four LowPower transient/enter
                // states, LowPowerControl, PowerOffControl or CookingEnd lands here.
                default:
                    base.StateMachine();
                    break;
            }
        }

        public override void SM_ExecuteState_Heating()
        {
            base.SM_ExecuteState_Heating();
        }

        public override void SM_ExecuteState_LowPowerControl()
        {
            base.SM_ExecuteState_LowPowerControl();
        }

        public override void ExtendedPIDControl()
        {
            base.ExtendedPIDControl();
        }

        public override void SM_ExecuteState_LowPowerTransientFromOff()
        {
            base.SM_ExecuteState_LowPowerTransientFromOff();
        }

        public override void SM_ExecuteState_LowPowerEnterFromOff()
        {
            base.SM_ExecuteState_LowPowerEnterFromOff();
        }

        public override void SM_ExecuteState_LowPowerTransientFromHeating()
        {
            base.SM_ExecuteState_LowPowerTransientFromHeating();
        }

        public override void SM_ExecuteState_LowPowerEnterFromHeating()
        {
            base.SM_ExecuteState_LowPowerEnterFromHeating();
        }

        public override void SM_ExecuteState_PowerOffControl()
        {
            base.SM_ExecuteState_PowerOffControl();
        }

        public override void SM_ExecuteState_CookingEnd()
        {
            base.SM_ExecuteState_CookingEnd();
        }

        public override void WaveReset()
        {
            base.WaveReset();
        }

        public override void MisfunctionManager()
        {
            base.MisfunctionManager();
        }

        public override void MisfMan_CheckStoveConnection()
        {
            base.MisfMan_CheckStoveConnection();
        }

        public override void MisfMan_CheckHeatingOn()
        {
            base.MisfMan_CheckHeatingOn();
        }

        public override void MisfMan_CheckStagnation()
        {
            base.MisfMan_CheckStagnation();
        }

        public override void NotifyErrorMessage(int errorID)
        {
            base.NotifyErrorMessage(errorID);
        }

        public override void SetPIDParameters()
        {
            base.SetPIDParameters();
        }
    }
}
