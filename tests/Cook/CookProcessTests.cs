/*
 * These tests drive the cook process through CookRun, which pairs a simulated pot with a test
 * clock. Each check reads the recorded controller events, the power levels and the process's own
 * state. The scenarios are a full automatic cook, soft cooking with the stove off followed by
 * steaming, the controller factory's chain of layers, manual control prompts, user input, an
 * overboil error and a lost thermometer signal. Every test builds its own CookRun, so no state
 * carries over between tests.
 */
using System;
using System.Linq;
using ComfortControl;
using ComfortControl.Facade;
using ComfortControl.Facade.ControllerEvents;
using Xunit;
using CookTime = ComfortControl.Facade.ControllerEvents.Cook;

namespace Tests.Cook
{
    public class CookProcessTests
    {
        [Fact]
        public void CookRunHeatsHoldsTheCookTemperatureAndEnds()
        {
            CookRun run = new CookRun();

            // The extra 30 seconds record any events that come after the end, such as the final
            // power level, and show that the state stays CookingEnd.
            run.RunUntil(() => run.State == DM_State.CookingEnd, TimeSpan.FromMinutes(60));
            run.RunUntil(() => false, TimeSpan.FromSeconds(30));

            Assert.Equal(DM_State.CookingEnd, run.State);
            DM_State[] states = run.Events.OfType<ControllerState>().Select(s => s.State).ToArray();
            Assert.True(Array.IndexOf(states, DM_State.Heating) < Array.IndexOf(states, DM_State.LowPowerControl));

            // full power while heating, less once the cook temperature is reached, off at the end
            int[] levels = run.Events.OfType<Power>().Select(p => p.PowerLevel).ToArray();
            Assert.Equal(CookRun.Levels, levels.First());
            // Skip(1) and Take(Length - 2) drop the first and last levels, so every level in
            // between must lie strictly between 0 and full power.
            Assert.True(levels.Skip(1).Take(levels.Length - 2).All(l => l > 0 && l < CookRun.Levels));
            Assert.Equal(0, levels.Last());

            // held near the cook temperature while cooking
            int cooking = run.Events.FindIndex(e => e is ControllerState s && s.State == DM_State.LowPowerControl);
            // Only the temperatures from the first LowPowerControl event onward count, so the
            // heat-up ramp is left out of the range check.
            float[] cookTemperatures = run.Events.Skip(cooking).OfType<Temperature>().Select(t => t.Current).ToArray();
            Assert.InRange(cookTemperatures.Min(), 95, 100);
            Assert.InRange(cookTemperatures.Max(), 98, 103);
            // The whole run covers both the heat-up and the 10-minute cook time, so it lasts
            // between 17 and 25 simulated minutes.
            Assert.InRange(run.Elapsed.TotalMinutes, 17, 25);

            // time, progress and messages on the way
            Assert.Contains(run.Events, e => e is Heatup h && h.Seconds > 0);
            Assert.Contains(run.Events, e => e is CookTime c && c.Seconds > 0);
            // The total is checked against more than 600 seconds, which is longer than the
            // 10-minute cook time alone.
            Assert.Contains(run.Events, e => e is Total t && t.Seconds > 600);
            int[] percents = run.Events.OfType<Progress>().Select(p => p.Percent).ToArray();
            // Each pair of consecutive percentages must not go down, so progress never moves
            // backwards.
            Assert.True(percents.Zip(percents.Skip(1), (a, b) => a <= b).All(up => up));
            Assert.Equal(100, percents.Last());
            Assert.Contains(run.Events, e => e is Ordinary o && o.UserMessage == UserMessages.CookingEnd);
            Assert.Equal(DM_State.CookingEnd, run.Process.CurrentControllerState);
            Assert.Equal(CookProcess.State.End, run.Process.CurrentProcessState);
            Assert.Equal(0, run.Process.CurrentPowerLevel);
        }

        [Fact]
        public void SoftCookingWithTheStoveOffThenSteamingEndTheRun()
        {
            // This run uses automatic control, slow cooling, five minutes of soft cooking and a
            // cook temperature of 115 instead of the default 100.
            CookRun run = new CookRun(ControlKind.Automatic, Cooling.slow, TimeSpan.FromMinutes(5), 115);

            run.RunUntil(() => run.State == DM_State.CookingEnd, TimeSpan.FromMinutes(60));

            DM_State[] states = run.Events.OfType<ControllerState>().Select(s => s.State).ToArray();
            int off = Array.IndexOf(states, DM_State.PowerOffControl);
            // The required order is: cooking, then the stove off for soft cooking, then entering
            // steaming.
            Assert.True(Array.IndexOf(states, DM_State.LowPowerControl) < off && off < Array.IndexOf(states, DM_State.SteamingEnter));
            Assert.Equal(DM_State.CookingEnd, states.Last());
            int offAt = run.Events.FindIndex(e => e is Ordinary o && o.UserMessage == UserMessages.OffSoftCooking);
            // The last power event before the OffSoftCooking message must already be 0, and no
            // power event may follow that message.
            Assert.Equal(0, run.Events.Take(offAt).OfType<Power>().Last().PowerLevel);
            Assert.DoesNotContain(run.Events.Skip(offAt), e => e is Power);
            Assert.Contains(run.Events, e => e is Ordinary o && o.UserMessage == UserMessages.SteamSlow);
            // no time left once cooking has ended, the cooling from above the boiling point included
            Assert.Equal(0, run.Events.OfType<Total>().Last().Seconds);
        }

        [Theory]
        [InlineData("Gas", ControlKind.Automatic, PotSize.HP22_3_L, FoodKind.pasty, typeof(ComfortMiscellaneousFood), typeof(ComfortAutoControl), typeof(ComfortHotpanPan), typeof(ComfortGasStove))]
        [InlineData("Induction", ControlKind.Manual, PotSize.DM22_6_L, FoodKind.liquid, typeof(ComfortStandardFood), typeof(ComfortManualControl), typeof(ComfortTelladexPan), typeof(ComfortInductionStove))]
        [InlineData("Glass_Ceramic", ControlKind.NoControl, PotSize.DM22_4_L, FoodKind.big_pieces, typeof(ComfortStandardFood), typeof(ComfortManualControl), typeof(ComfortTelladexPan), typeof(ComfortGlassCeramicStove))]
        [InlineData("Cast_Iron", ControlKind.Automatic, PotSize.HP18_2_L, FoodKind.big_in_liquid, typeof(ComfortMiscellaneousFood), typeof(ComfortAutoControl), typeof(ComfortHotpanPan), typeof(ComfortCastIronStove))]
        public void FactoryBuildsTheChainForStovePotControlAndFood(string stove, ControlKind control, PotSize pot, FoodKind food, Type foodLayer, Type controlLayer, Type panLayer, Type stoveLayer)
        {
            // Unlike CookRun, the stove here is built with true as its third argument, and the
            // expected boost checked below is read from this setup.
            StoveParameters sp = new StoveParameters(stove, "9", true, "4", "comfortHigh", new Metrics(500, 1013.25)) { Control = control };

            Comfort outer = (Comfort)ComfortController.Instance(sp, new CookParameters { PotSize = pot, FoodKind = food });

            // The layers are listed from the outside in, and the chain always ends at ComfortCore.
            Type[] chain = { foodLayer, controlLayer, panLayer, stoveLayer, typeof(ComfortCore) };
            Comfort layer = outer;
            foreach (Type expected in chain)
            {
                Assert.IsType(expected, layer);
                Assert.Same(outer, layer.Shell);
                Assert.Same(outer.Core, layer.Core);
                // Walking along Inner, every layer must point back to the outer layer as its Shell
                // and share that layer's Core.
                layer = layer.Inner;
            }
            // the outer layer forwards to the core, and the core calls back through the shell
            Assert.Equal(10, outer.Core.cPow.powerLevelBoost);
            Assert.Equal(outer.Core.GetSampleTime(), outer.GetSampleTime());
            DM_State notified = DM_State.Undefined;
            // The handler requires the outer layer as sender, which shows that the core's state
            // notification passes out through the shell.
            outer.ControlStateNotification += (sender, e) => { Assert.Same(outer, sender); notified = e.State; };
            outer.SetProcessData(new CookProcessData { CookTemp_C = 100, CookTime = TimeSpan.FromMinutes(5), Potsize = pot, FoodAmount = PotFilling.filling_05, Foodkind = food });
            outer.StartControl();
            // Init is expected as soon as StartControl returns, with no simulated time passing.
            Assert.Equal(DM_State.Init, notified);
        }

        [Fact]
        public void ManualControlAsksTheUserForEachNewLevelWhileCooking()
        {
            CookRun run = new CookRun(ControlKind.Manual);

            run.RunUntil(() => run.State == DM_State.CookingEnd, TimeSpan.FromMinutes(60));

            int cooking = run.Events.FindIndex(e => e is ControllerState s && s.State == DM_State.LowPowerControl);
            // From the start of cooking, this keeps the power changes and the Reduce and Increase
            // prompts, in the order they occurred.
            var changes = run.Events.Skip(cooking).Where(e => e is Power || (e is Ordinary o && (o.UserMessage == UserMessages.Reduce || o.UserMessage == UserMessages.Increase))).ToList();
            Assert.NotEmpty(changes.OfType<Power>());
            // The equal counts mean that each level change during cooking comes with exactly one
            // prompt to the user.
            Assert.Equal(changes.OfType<Power>().Count(), changes.OfType<Ordinary>().Count());
            // a new level at most once a minute
            DateTime[] times = changes.OfType<Power>().Select(p => p.Timestamp).ToArray();
            // The timestamps come from the process's clock, so consecutive level changes are
            // checked to be at least 60 simulated seconds apart.
            Assert.True(times.Zip(times.Skip(1), (a, b) => (b - a).TotalSeconds).All(s => s >= 60));
        }

        [Fact]
        public void HeatUpButtonAndLevelSetByHandReachTheController()
        {
            CookRun run = new CookRun();
            // This waits for the first power request before simulating a stove that was never
            // switched on.
            run.RunUntil(() => run.Level > 0, TimeSpan.FromMinutes(1));
            // Level stays 0 until the next Power event, so the pot cools instead of heating and
            // the process warns the user.
            run.Level = 0; // the stove is not switched on
            Func<int> turnOns = () => run.Events.Count(e => e is Ordinary o && o.UserMessage == UserMessages.TurnOn);
            // The process repeats the TurnOn prompt while the temperature fails to rise, so this
            // waits for the second prompt.
            run.RunUntil(() => turnOns() == 2, TimeSpan.FromMinutes(10));

            // the user confirms the heating: the temperature rise is checked again from then on
            run.Process.OnInstructionButtonClicked();
            TimeSpan confirmed = run.Elapsed;
            run.RunUntil(() => turnOns() == 3, TimeSpan.FromMinutes(10));
            Assert.Equal(3, turnOns());
            // The third prompt comes 240 to 250 seconds after the click, which shows that the
            // check of the rise restarted at the click.
            Assert.InRange((run.Elapsed - confirmed).TotalSeconds, 240, 250);

            // a level set by hand while cooking is kept, and the control goes on from it
            run.Level = CookRun.Levels;
            run.RunUntil(() => run.State == DM_State.LowPowerControl, TimeSpan.FromMinutes(30));
            int controlled = run.Level;
            run.Level = CookRun.Levels;
            // Feeding back the full level reports it as set by hand, while the controller had
            // asked for its own lower level.
            run.Process.OnPowerLevelFeedback(CookRun.Levels, 0, 0);
            int count = run.Events.Count;
            TimeSpan byHand = run.Elapsed;
            run.RunUntil(() => run.Events.Skip(count).OfType<Power>().Any(), TimeSpan.FromMinutes(1));
            Assert.True(run.Elapsed - byHand >= TimeSpan.FromSeconds(10));
            // The next power change comes no sooner than 10 seconds later and stays above the
            // controller's earlier level, so control goes on from the hand-set level.
            Assert.True(run.Level > controlled);
        }

        [Fact]
        public void UserStopPausesThenEndsTheProcess()
        {
            CookRun run = new CookRun();
            // The log goes to a temporary file, which the test deletes at the end.
            string log = System.IO.Path.GetTempFileName();
            run.Process.EnableLogging("test", log);
            run.RunUntil(() => run.State == DM_State.LowPowerControl, TimeSpan.FromMinutes(30));

            run.Process.StopClicked();
            run.RunUntil(() => false, TimeSpan.FromSeconds(10));
            Assert.Equal(DM_State.Pause, run.State);
            Assert.Equal(0, run.Level);
            Assert.Contains(run.Events, e => e is Ordinary o && o.UserMessage == UserMessages.Pause);

            // Once the cook is ended by the user, five more minutes pass with no new events, and
            // the ordinary messages are cleared to null.
            run.Process.EndByUser(CookProcess.StopReason.Cancel);
            int count = run.Events.Count;
            run.RunUntil(() => false, TimeSpan.FromMinutes(5));

            Assert.Equal(count, run.Events.Count);
            Assert.Null(run.Process.OrdinaryMessages);
            // the log: its header, the samples with the controller's state, the power levels and the events
            string[] lines = System.IO.File.ReadAllLines(log);
            // The log's second line, not its first, holds the header.
            Assert.Equal(LogData.HEADER, lines[1]);
            // Sample rows have 18 fields separated by "; ". Field 4 holds the state name, and
            // field 1 holds a temperature written in the current culture, which must be above 90.
            Assert.Contains(lines, l => l.Split("; ").Length == 18 && l.Split("; ")[4] == nameof(DM_State.LowPowerControl) && float.Parse(l.Split("; ")[1], System.Globalization.CultureInfo.CurrentCulture) > 90);
            // At least one Power line must show a level other than full power, that is, a level
            // from the cooking phase.
            Assert.Contains(lines, l => l.StartsWith("Power; ") && l != "Power; " + CookRun.Levels);
            // Field 14 of a sample row carries the user message's name.
            Assert.Contains(lines, l => l.Split("; ").Length == 18 && l.Split("; ")[14] == nameof(UserMessages.Pause));
            System.IO.File.Delete(log);
        }

        [Fact]
        public void OverboilPausesWithItsErrorCodeUntilSolved()
        {
            CookRun run = new CookRun();
            run.RunUntil(() => run.State == DM_State.LowPowerControl, TimeSpan.FromMinutes(30));

            // The pot jumps to 140, far above the cook temperature, and this sudden rise raises
            // the overboil error.
            run.Temperature = 140;
            run.RunUntil(() => run.Events.OfType<Error>().Any(), TimeSpan.FromSeconds(10));
            // Single requires that exactly one error was raised.
            Error error = run.Events.OfType<Error>().Single();
            Assert.Equal(Errorcodes.OVERBOIL, error.ErrorCode);
            Assert.True(error.Seconds > 0);
            Assert.Equal(DM_State.Pause, run.State);
            Assert.Equal(0, run.Level);

            // With the level at 0 the model cools by 0.002 × (T − 20) each second, so going from
            // 140 to below 120 takes about ln(1.2)/0.002 ≈ 91 seconds.
            run.RunUntil(() => run.Temperature < 120, TimeSpan.FromMinutes(5));
            // The error's message id is passed back to clear it, after which control returns to
            // LowPowerControl with power on.
            run.Process.OnErrorButtonClicked(error.MessageId);
            run.RunUntil(() => run.Level > 0, TimeSpan.FromMinutes(1));
            Assert.Equal(DM_State.LowPowerControl, run.State);
        }

        [Fact]
        public void LostSignalGoesOfflineTurnsTheStoveOffAndComesBack()
        {
            CookRun run = new CookRun();
            run.RunUntil(() => run.State == DM_State.LowPowerControl, TimeSpan.FromMinutes(30));

            // With sending off, RunUntil stops passing temperatures to the process.
            run.Sending = false;
            run.RunUntil(() => run.State == DM_State.Offline, TimeSpan.FromMinutes(2));
            Assert.Equal(DM_State.Offline, run.State);
            var before = run.Events.OfType<Ordinary>().Last();
            Assert.Contains(run.Events, e => e is Connection c && c.UserMessage == UserMessages.Disconnected);
            // When the process first goes Offline, the stove's level is still above 0.
            Assert.True(run.Level > 0);

            run.RunUntil(() => run.Events.OfType<Error>().Any(), TimeSpan.FromMinutes(5));
            Assert.Equal((int)UserMessages.Offline, run.Events.OfType<Error>().Single().MessageId);
            Assert.True(run.Events.OfType<Error>().Single().Seconds > 0);
            // Later an error carrying the Offline message id follows, and the level drops to 0.
            Assert.Equal(0, run.Level);

            run.Sending = true;
            run.RunUntil(() => run.State == DM_State.LowPowerControl, TimeSpan.FromMinutes(1));
            Assert.Contains(run.Events, e => e is Connection c && c.UserMessage == UserMessages.Connected);
            // After reconnecting, the last ordinary message is the same as the one shown before
            // the signal was lost.
            Assert.Equal(before.UserMessage, run.Events.OfType<Ordinary>().Last().UserMessage);
            run.RunUntil(() => run.Level > 0, TimeSpan.FromMinutes(1));
            Assert.True(run.Level > 0);
        }
    }
}
