/*
 * Counts down whole seconds, reporting each count left and then 0 and completion, unless the token
 * from the source that the constructor hands out is cancelled first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BrileRia.Helpers
{
    /// <summary>
    /// A countdown of whole seconds: reports each second left, then that it is done, unless cancelled.
    /// </summary>
    public class StartTimerParams
    {
        private readonly Action<int> _onTimerSeconds;
        private readonly Action _onTimerDone;
        private readonly int _seconds;
        private readonly CancellationToken _token;

        public StartTimerParams(Action<int> onTimerSeconds, Action onTimerDone, int seconds, out CancellationTokenSource cancellationTokenSource)
        {
            _onTimerSeconds = onTimerSeconds;
            _onTimerDone = onTimerDone;
            _seconds = seconds;
            cancellationTokenSource = new CancellationTokenSource();
            _token = cancellationTokenSource.Token;
        }

        public async Task StartTimer()
        {
            try
            {
                // With 3 seconds it reports 3, 2 and 1 a second apart, then 0 and done; 0 or fewer
                // seconds reports 0 and done at once.
                for (var left = _seconds; left > 0; left--)
                {
                    _onTimerSeconds?.Invoke(left);
                    // Because of ConfigureAwait(false), the callbacks after the first delay may
                    // run off the caller's thread.
                    await Task.Delay(1000, _token).ConfigureAwait(false);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancelling skips both the 0 report and the done callback.
                return;
            }

            _onTimerSeconds?.Invoke(0);
            _onTimerDone?.Invoke();
        }
    }
}
