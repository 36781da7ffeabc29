/*
 * A stove layer on top of ComfortStove. Its constructor chains to the parameterless base
 * constructor, which wraps no inner layer, and InitConstants keeps the base constants.
 */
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
        }
    }
}
