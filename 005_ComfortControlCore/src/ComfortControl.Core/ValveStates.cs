/*
 * Valve state, with maybe_closed as an intermediate step between open and closed.
 */
namespace ComfortControl
{
    public enum ValveStates
    {
        open,
        maybe_closed,
        closed
    }
}
