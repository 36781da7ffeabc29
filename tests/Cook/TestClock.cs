/*
 * This is a TimeProvider whose time moves only when Advance is called. Its timers are kept in a
 * list, and Advance fires each timer that falls due within the span, earliest first. Before each
 * callback the current time is set to that timer's due time, and periodic timers are scheduled
 * again before their callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Tests.Cook
{
    /// <summary>
    /// A clock the test moves: its timers fire while it is advanced, in the order they are due.
    /// </summary>
    sealed class TestClock : TimeProvider
    {
        readonly List<TestTimer> _timers = new List<TestTimer>();
        /// <summary>
        /// A fixed starting instant makes every run produce the same timestamps.
        /// </summary>
        DateTimeOffset _now = new DateTimeOffset(2026, 1, 1, 12, 0, 0, TimeSpan.Zero);

        public override DateTimeOffset GetUtcNow() => _now;

        public override TimeZoneInfo LocalTimeZone => TimeZoneInfo.Utc;

        public override ITimer CreateTimer(TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period)
        {
            TestTimer timer = new TestTimer(this, callback, state);
            _timers.Add(timer);
            timer.Change(dueTime, period);
            return timer;
        }

        public void Advance(TimeSpan span)
        {
            DateTimeOffset end = _now + span;
            while (true)
            {
                // The list is searched again on every pass, so timers added, changed or disposed
                // by a callback are taken into account. OrderBy is stable, so timers due at the
                // same moment fire in the order they were created.
                TestTimer next = _timers.Where(t => t.Due.HasValue && t.Due <= end).OrderBy(t => t.Due).FirstOrDefault();
                if (next == null)
                {
                    break;
                }
                _now = next.Due.Value;
                // The next due time is set before the callback runs, so a Change made inside the
                // callback takes precedence. A timer with a zero period fires only once.
                next.Due = next.Period > TimeSpan.Zero ? _now + next.Period : null;
                next.Callback(next.State);
            }
            // Afterwards the time lands on the end of the span, even if no timer was due.
            _now = end;
        }

        sealed class TestTimer : ITimer
        {
            readonly TestClock _clock;

            public TestTimer(TestClock clock, TimerCallback callback, object state)
            {
                _clock = clock;
                Callback = callback;
                State = state;
            }

            public TimerCallback Callback { get; }
            public object State { get; }
            public DateTimeOffset? Due { get; set; }
            public TimeSpan Period { get; set; }

            public bool Change(TimeSpan dueTime, TimeSpan period)
            {
                // An infinite due time leaves the timer stopped; any other due time counts from
                // the clock's current time.
                Due = dueTime == Timeout.InfiniteTimeSpan ? null : _clock._now + dueTime;
                // An infinite period is stored as zero, which makes the timer fire only once.
                Period = period == Timeout.InfiniteTimeSpan ? TimeSpan.Zero : period;
                return true;
            }

            public void Dispose()
            {
                Due = null;
                // Dispose removes the timer from the clock, so Advance can never fire it again.
                _clock._timers.Remove(this);
            }

            public ValueTask DisposeAsync()
            {
                Dispose();
                return default;
            }
        }
    }
}
