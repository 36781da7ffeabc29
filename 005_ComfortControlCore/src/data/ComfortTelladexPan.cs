/*
 * Concrete pan class built on ComfortPan around a supplied ComfortStove. Each of its five
 * overrides just calls the base implementation, so for those members it behaves exactly like
 * ComfortPan.
 */
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    /// <summary>
    /// Class implementing the delegate design pattern to configure the Telladex pan mechanisms .
    /// </summary>
    public class ComfortTelladexPan : ComfortPan
    {
        /// <summary>
        /// The stove object is passed unchanged to the ComfortPan constructor; this class keeps no
        /// reference of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortTelladexPan(ComfortStove inner)
            : base(inner)
        {
        }

        /// <summary>
        /// Code placed before or after a base call in these overrides changes only this pan type's
        /// behavior.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DetectBoilTemperature()
        {
            base.DetectBoilTemperature();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCookingTime(float cookTime_min, float? softCook_min, float? newTotalTime_min)
        {
            base.SetCookingTime(cookTime_min, softCook_min, newTotalTime_min);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetPIDParameters()
        {
            base.SetPIDParameters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeAddFoodTemperature()
        {
            base.ComputeAddFoodTemperature();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckOverboil()
        {
            base.MisfMan_CheckOverboil();
        }
    }
}
