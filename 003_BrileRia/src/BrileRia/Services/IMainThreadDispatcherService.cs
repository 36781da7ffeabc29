using System;

namespace BrileRia.Services
{
    /// <summary>
    /// Runs actions on the platform's main (UI) thread; the platform hands in its implementation.
    /// </summary>
    public interface IMainThreadDispatcherService
    {
        /// <summary>
        /// Runs the action on the main thread, then the optional done action.
        /// </summary>
        void Run(Action action, Action done = null);

        /// <summary>
        /// Runs the action on the main thread.
        /// </summary>
        void RunOnMainThread(Action action);

        /// <summary>
        /// Queues the action on the main thread and returns at once.
        /// </summary>
        void BeginInvokeOnMainThread(Action action);
    }
}
