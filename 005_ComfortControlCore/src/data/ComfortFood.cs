/*
 * Abstract layer over ComfortDefault that adds only a protected, writable version string for
 * subclasses.
 */
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public abstract class ComfortFood : ComfortDefault
    {
        protected string FOOD_VERSION = "3.0";
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ComfortFood() { }
    }
}
