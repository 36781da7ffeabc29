using System;
using System.Threading;

namespace BrileRia.Services
{
    /// <summary>
    /// Runs work that goes on while the app is in the background (handed in by the iOS app).
    /// </summary>
    public interface IBackgroundTaskService
    {
        void StartBackgroundTask(Action<CancellationToken> action, Action<long> started, Action<long> ended);

        void CancelBackgroundTask(long id);
    }
}
