/*
 * A food layer on top of ComfortFood. Its constructor only chains to the parameterless base
 * constructor.
 */
namespace ComfortControl
{
    using System.Runtime.CompilerServices;

    public class ComfortStandardFood : ComfortFood
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortStandardFood(ComfortControl inner)
            : base()
        {

        }
    }
}
