using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public class ComfortHotpanPan : ComfortPan
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortHotpanPan(ComfortStove inner) : base()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitConstants()
        {
        }

        /// <summary>
        /// Gradient calculation is included in pan!
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeOverheatTemperature()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GradientControl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerEnterFromHeating()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_SteamingEnter()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_SteamingControl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckValveClosure()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckStagnation()
        {
        }

        /// <summary>
        /// check if pot can be heated
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckOpening()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_ClearSolvedError()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExitPause()
        {
        }

        /// <summary>
        /// Determination of start temperature and temperature decay rate after valve opening of non-Torrito
        /// cookware.
        /// The dcay rate of the temperature shall be less than 0.072 K/s.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ValveDetection(int nPoints)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecomputeCookingTimes(float newTargetTemp)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AdaptCookTempAndTime()
        {
        }

        /// <summary>
        /// ECC+ version to program a new cooking time "from the outside"
        ///
        /// if newTotalTime is > 0 this time will be the new total time (COOK + HeatUp), regardless
        /// if cookTime is set to 0
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCookingTime(float cookTime_min, float? softCook_min, float? newTotalTime_min)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeAddFoodTemperature()
        {
        }
    }
}
