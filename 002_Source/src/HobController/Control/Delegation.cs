using System;
using System.Threading;

namespace HobController.Control
{
    /// <summary>
    /// Hands work over to the main thread
    /// </summary>
    public static class Delegation
    {
        /// <summary>
        /// The synchronization context of the main thread, taken when the class is first used; null where the host has none
        /// </summary>
        static readonly SynchronizationContext _mainContext = SynchronizationContext.Current;

        /// <summary>
        /// Runs the action on the main thread's context, or right here if there is no such context or we already are on it
        /// </summary>
        public static void InvokeOnMain(Action action)
        {
            var context = _mainContext;
            if (context == null || context == SynchronizationContext.Current)
            {
                action();
            }
            else
            {
                context.Post(_ => action(), null);
            }
        }
    }
}
