/*
 * This is a test harness that runs a cook process against a one-line pot model under a clock that
 * only the test advances. The process's callback records every event and copies each requested
 * power level into Level. Each step of RunUntil heats the pot by that level and lets it lose heat
 * toward 20°. Every 5 simulated seconds, while Sending is on, it reports the temperature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ComfortControl;
using ComfortControl.Facade;
using ComfortControl.Facade.ControllerEvents;

namespace Tests.Cook
{
    /// <summary>
    /// A cook process fed by a small pot model: the temperature rises with the requested power and falls without.
    /// </summary>
    sealed class CookRun
    {
        /// <summary>
        /// This is the stove's number of power levels, and the pot model heats in proportion to
        /// Level / Levels.
        /// </summary>
        public const int Levels = 9;

        /// <summary>
        /// The process uses this clock, so its timers fire only when RunUntil advances it.
        /// </summary>
        public readonly TestClock Clock = new TestClock();
        public readonly List<ControllerEvent> Events = new List<ControllerEvent>();
        public readonly CachingCookProcess Process;
        /// <summary>
        /// The temperature in degrees, starting at the 20° that the model cools toward.
        /// </summary>
        public double Temperature = 20;
        public int Level;
        public bool Sending = true;
        /// <summary>
        /// The simulated time since construction, which only RunUntil moves forward.
        /// </summary>
        public TimeSpan Elapsed;

        public CookRun(ControlKind control = ControlKind.Automatic, Cooling cooling = Cooling.passive, TimeSpan? softCookTime = null, int temperature = 100)
        {
            StoveParameters stove = new StoveParameters("Induction", Levels.ToString(), false, "4", "comfortHigh", new Metrics(0, 1013.25)) { Control = control };
            CookParameters cook = new CookParameters
            {
                Temperature = temperature,
                CookTime = TimeSpan.FromMinutes(10),
                PotFilling = PotFilling.filling_05,
                FoodKind = FoodKind.small_pieces,
                PotSize = PotSize.DM22_4_L,
                Cooling = cooling,
                SoftCookTime = softCookTime,
                AddPoint = FoodAddingPoint.FromBeginning
            };
            Process = new CachingCookProcess(stove, cook, (process, e) =>
            {
                Events.Add(e);
                if (e is Power power)
                {
                    Level = power.PowerLevel;
                }
            });
            // The clock is set before Start, so any timer that Start creates already runs on the
            // test clock.
            Process.TimeProvider = Clock;
            Process.Start((float)Temperature);
        }

        /// <summary>
        /// Before any state event arrives, this gives the enum's default value.
        /// </summary>
        public DM_State State => Events.OfType<ControllerState>().Select(s => s.State).LastOrDefault();

        /// <summary>
        /// Runs the pot second by second; the thermometer sends every 5 s while sending.
        /// </summary>
        public void RunUntil(Func<bool> done, TimeSpan limit)
        {
            // The limit counts from the current Elapsed, so repeated calls carry on from where the
            // last one stopped.
            TimeSpan end = Elapsed + limit;
            // When the limit is reached the loop simply stops without failing, and callers assert
            // on the outcome.
            while (!done() && Elapsed < end)
            {
                // At full level and 20° the pot gains 0.25° per second; at 100° it gains 0.25 −
                // 0.16 = 0.09°. With the level at 0 it loses 0.16° per second at 100°. Full power
                // levels off at 145°.
                Temperature += 0.25 * Level / Levels - 0.002 * (Temperature - 20);
                Elapsed += TimeSpan.FromSeconds(1);
                // Elapsed advances in whole seconds, so a reading goes out at 5, 10, 15 seconds
                // and so on.
                if (Sending && Elapsed.TotalSeconds % 5 == 0)
                {
                    Process.OnNewTemperature((float)Temperature);
                }
                // The clock moves after the temperature is updated, so timers due within this
                // second see the new reading.
                Clock.Advance(TimeSpan.FromSeconds(1));
            }
        }
    }
}
