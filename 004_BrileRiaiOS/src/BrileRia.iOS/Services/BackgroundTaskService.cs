using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BrileRia.Services;
using UIKit;

namespace BrileRia.iOS.Services
{
    /// <summary>
    ///     Allows long running tasks to be performed without terminating when the application goes into the background
    /// </summary>
    public class BackgroundTaskService : IBackgroundTaskService
    {
        private readonly List<long> _runningTasks;
        private readonly Dictionary<long, CancellationTokenSource> _cancelTokens;

        /// <summary>
        ///     Constructor
        /// </summary>
        public BackgroundTaskService()
        {
            _runningTasks = new List<long>();
            _cancelTokens = new Dictionary<long, CancellationTokenSource>();
        }

        /// <summary>
        ///     Starts a task
        /// </summary>
        /// <param name="workAction">Action that does the work</param>
        /// <param name="started">Task started</param>
        /// <param name="ended">Task ended</param>
        public void Start(Action<CancellationToken> workAction, Action<long> started = null,
            Action<long> ended = null)
        {
            // Runs when iOS ends the background time and stops every running task, not just this
            // one. ToList copies the ids because Stop removes them during the loop.
            var taskId = UIApplication.SharedApplication.BeginBackgroundTask(() =>
            {
                foreach (var task in _runningTasks.ToList())
                    Stop(task);
            });

            // The id from BeginBackgroundTask keys both collections.
            _runningTasks.Add(taskId);
            var cts = new CancellationTokenSource();
            _cancelTokens.Add(taskId, cts);
            // ended runs only if workAction returns without throwing. Finishing the work does not
            // end the background task; Stop does.
            ThreadPool.QueueUserWorkItem(o =>
            {
                started?.Invoke(taskId);
                workAction(cts.Token);
                ended?.Invoke(taskId);
            });
        }

        /// <summary>
        ///     Stops a task
        /// </summary>
        /// <param name="taskId">Task identifier</param>
        public void Stop(long taskId)
        {
            // Unknown or already stopped ids are ignored, so a second Stop does nothing.
            if (!_runningTasks.Contains(taskId)) 
                return;

            Console.WriteLine("Stopping task {0}", taskId);
            while (_cancelTokens[taskId].IsCancellationRequested == false)
                _cancelTokens[taskId].Cancel();

            UIApplication.SharedApplication.EndBackgroundTask((nint)taskId);
            _runningTasks.Remove(taskId);
        }
    }
}
