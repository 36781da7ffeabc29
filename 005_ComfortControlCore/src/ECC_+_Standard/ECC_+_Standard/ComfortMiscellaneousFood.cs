using System;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public class ComfortMiscellaneousFood : ComfortFood
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortMiscellaneousFood(ComfortControl inner) : base()
        {
        }

        /// <summary>
        /// ComfortControl version
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// ComfortControl version
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StateMachine()
        {
            base.StateMachine();
            AddFoodProcess();
        }

        /// <summary>
        /// for ComfortMiscellaneousFood only
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeOverheatTemperature()
        {
            base.ComputeOverheatTemperature();
            // mixed food burns on easily: little overheat allowed
            Core.cTemp.maxT = Math.Min(Core.cTemp.maxT, Core.cTemp.targetTemperature + Core.tempConst.TEMP_OVERSHOOT_MIN);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddFoodProcess()
        {
            // the food is in once the user confirmed the add food message
            if (Core.cState.foodState == FoodStates.userAlerted && Core.cState.userConfirmedLevelChange)
            {
                Core.cState.foodState = FoodStates.foodIn;
                Core.cState.userConfirmedLevelChange = false;
            }
        }
    }
}
