using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public abstract class ComfortPan : ComfortDefault, IPan
    {
        protected string PAN_VERSION = "v0.0.0";

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ComfortPan()
        {
        }
    }
}
