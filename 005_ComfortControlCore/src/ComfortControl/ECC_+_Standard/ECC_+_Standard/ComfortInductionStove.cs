namespace ComfortControl
{
    using System.Runtime.CompilerServices;

    public class ComfortInductionStove : ComfortStove
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortInductionStove(ComfortCore inner)
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitConstants()
        {
            base.InitConstants();
            // induction reacts at once: little heat stored below the pot
            Core.factorConst.COEFF_GRAD_TEMP_OVERSHOOT_S_PCS = 8;
        }
    }
}
