/*
 * An abstract stove layer in the chain of Comfort layers. The wrapping constructor links both
 * directions: its Inner is set to the given layer and that layer's Outer is set back to it. It
 * also shares the inner layer's Core, so every layer works on the same state.
 */
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public abstract class ComfortStove : ComfortDefault, IStove
    {
        protected string STOVE_VERSION = "v0.0.0";

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ComfortStove()
        {
        }

        /// <summary>
        /// Constructor wrapping the given layer
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ComfortStove(Comfort inner)
        {
            Inner = inner;
            inner.Outer = this;
            Core = inner.Core;
        }
    }
}
