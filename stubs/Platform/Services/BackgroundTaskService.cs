// Stand-in for the iOS app's background tasks (UIApplication.BeginBackgroundTask): runs each task on the
// thread pool under an id, tells when it started and ended, and cancels it by its id.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.Services;

namespace BrileRia.Platform.Services
{
    public class BackgroundTaskService : IBackgroundTaskService
    {
        private readonly ConcurrentDictionary<long, CancellationTokenSource> _tasks = new ConcurrentDictionary<long, CancellationTokenSource>();
        private long _lastId;

        public void StartBackgroundTask(Action<CancellationToken> action, Action<long> started, Action<long> ended)
        {
            var id = Interlocked.Increment(ref _lastId);
            var cancel = new CancellationTokenSource();
            _tasks[id] = cancel;
            started?.Invoke(id);
            Task.Run(() =>
            {
                try
                {
                    action(cancel.Token);
                }
                finally
                {
                    _tasks.TryRemove(id, out _);
                    ended?.Invoke(id);
                }
            });
        }

        public void CancelBackgroundTask(long id)
        {
            if (_tasks.TryRemove(id, out var cancel))
                cancel.Cancel();
        }
    }
}
