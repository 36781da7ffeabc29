using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public class ComfortGasStove : ComfortStove
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortGasStove(ComfortCore inner)
            : base(inner)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitConstants()
        {
            base.InitConstants();
#if DM_FIRMWARE // members of the DM firmware this code comes from, which this code base does not have
            MISF_MIN = 0.5f;            //ulterior detection misfunction factor for low gradient;
            valve_lower_bound = 73F;

            coolAverageGrad = 55;   //approximated
            coolFactor = 40;    //approximated

            stagnationGrad = 6.6f; //approximated
            steamMainGrad = 9.6f; //approximated
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetStoveSettings(StoveSettings sts)
        {
            base.SetStoveSettings(sts);
#if DM_FIRMWARE // members of the DM firmware this code comes from, which this code base does not have
            ValveThreeSettings = false;
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckDryStart()
        {
#if DM_FIRMWARE // members of the DM firmware this code comes from, which this code base does not have
            if (GasPower == DmMainBoard.GasPower.OFF)
            {
                errorManager.SetSingleErrorImmediate(ErrorManagement.RaiseErrorDrystart);
                stopManager.Error = ErrorManagement.RaiseErrorDrystart;
                GasPower = DmMainBoard.GasPower.OFF;
            }
            else if (detectionManager.GetForcedPower())
            {
                errorManager.SetSingleErrorImmediate(ErrorManagement.RaiseErrorDrystart);
                errorManager.RaiseErrorDrystart = true;
                stopManager.Error = ErrorManagement.RaiseErrorDrystart;
                GasPower = DmMainBoard.GasPower.LOW_POWER;
            }
            else if (temperatureManager.FilteredTemp < (state == DM_State.PowerOffControlState ? tFilter.FromNetwork(450) : LDSTemp))  //Upgrade_Comfort_Sprint550_51868 - //Upgrade_Comfort_Sprint632_52365
            {
                errorManager.RaiseErrorDrystart = true;
                stopManager.Error = ErrorManagement.RaiseErrorDrystart;
                GasPower = state == DM_State.HeatingState ? DmMainBoard.GasPower.LOW_POWER : DmMainBoard.GasPower.OFF;
            }
#else
            base.MisfMan_CheckDryStart();
#endif
        }
    }
}
