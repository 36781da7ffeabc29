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
        }

        /// <summary>
        /// ComfortControl version
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StateMachine()
        {
        }

        /// <summary>
        /// for ComfortMiscellaneousFood only
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeOverheatTemperature()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddFoodProcess()
        {
        }
    }
}
