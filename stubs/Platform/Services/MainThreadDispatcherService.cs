// Stand-in for the iOS app's MainThreadDispatcherService (UIKit's InvokeOnMainThread): one thread of its own
// plays the app's main thread and runs the queued actions in order.
using System;
using System.Collections.Concurrent;
using System.Threading;
using BrileRia.Services;

namespace BrileRia.Platform.Services
{
    public class MainThreadDispatcherService : IMainThreadDispatcherService
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _mainThread;

        public MainThreadDispatcherService()
        {
            _mainThread = new Thread(() =>
            {
                foreach (var action in _queue.GetConsumingEnumerable())
                {
                    // An action that throws is only written to the error stream and the loop goes
                    // on, and RunOnMainThread's waiting caller is released by its finally; on iOS,
                    // such an exception left unhandled ends the app.
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine($"Main thread: {ex}");
                    }
                }
            })
            {
                IsBackground = true,
                Name = "Main"
            };
            _mainThread.Start();
        }

        public void Run(Action action, Action done = null)
        {
            RunOnMainThread(() =>
            {
                action.Invoke();
                if (done != null)
                    RunOnMainThread(done);
            });
        }

        /// <summary>
        /// Runs the action on the main thread and waits for it, as InvokeOnMainThread does.
        /// </summary>
        public void RunOnMainThread(Action action)
        {
            if (Thread.CurrentThread == _mainThread)
            {
                action();
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                _queue.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            _queue.Add(action);
        }
    }
}
