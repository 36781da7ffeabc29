using System;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    /// <summary>
    /// Pan variant for cookware with no pressure: temperature is held near the boiling point and
    /// the steaming phase is skipped.
    /// </summary>
    public class ComfortHotpanPan : ComfortPan
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortHotpanPan(ComfortStove inner) : base(inner)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitConstants()
        {
            // Base defaults are set first so the two Hotpan overrides below replace them rather
            // than being replaced.
            base.InitConstants();
            // no pressure in a Hotpan: it cooks at the boiling point at most
            Core.tempConst.TEMP_TARGET_MAX = Core.tempConst.TEMP_BOIL_DEFAULT;
            // Allowed rise above the boiling temperature, used as the margin when maxT is capped.
            Core.tempConst.TEMP_OVERSHOOT_MAX = 3;
        }

        /// <summary>
        /// Gradient calculation is included in pan!
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeOverheatTemperature()
        {
            base.ComputeOverheatTemperature();
            // Runs after the base computation so the cap is applied to its result and not
            // overwritten. Min only lowers maxT: with boilTemp 100 and overshoot 3 the limit is
            // 103, and a base value of 98 stays 98.
            Core.cTemp.maxT = Math.Min(Core.cTemp.maxT, Core.cTemp.boilTemp + Core.tempConst.TEMP_OVERSHOOT_MAX);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GradientControl()
        {
            base.GradientControl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerEnterFromHeating()
        {
            base.SM_ExecuteState_LowPowerEnterFromHeating();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_SteamingEnter()
        {
            // no valve, no pressure to release: cooking ends at once
            Core.ChangePowerLevel(Core.cPow.powerLevelOffStove);
            // Power is switched off before the state change so the stove is already off when
            // CookingEnd begins. Base steaming entry is not called.
            Core.ChangeState(DM_State.CookingEnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_SteamingControl()
        {
            base.SM_ExecuteState_SteamingControl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckValveClosure()
        {
            base.MisfMan_CheckValveClosure();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckStagnation()
        {
            base.MisfMan_CheckStagnation();
        }

        /// <summary>
        /// check if pot can be heated
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckOpening()
        {
            base.MisfMan_CheckOpening();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_ClearSolvedError()
        {
            base.MisfMan_ClearSolvedError();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExitPause()
        {
            base.ExitPause();
        }

        /// <summary>
        /// Determination of start temperature and temperature decay rate after valve opening of non-Torrito
        /// cookware.
        /// The dcay rate of the temperature shall be less than 0.072 K/s.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ValveDetection(int nPoints)
        {
            base.ValveDetection(nPoints);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecomputeCookingTimes(float newTargetTemp)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AdaptCookTempAndTime()
        {
            base.AdaptCookTempAndTime();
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
            base.SetCookingTime(cookTime_min, softCook_min, newTotalTime_min);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeAddFoodTemperature()
        {
            base.ComputeAddFoodTemperature();
        }
    }
}
