using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public class ComfortManualControl : ComfortControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortManualControl(ComfortPan inner) : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitConstants()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExtendedPIDControl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetPIDParameters()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Heating()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerControl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerTransientFromHeating()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerTransientFromOff()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerEnterFromOff()
        {
        }
    }
}
