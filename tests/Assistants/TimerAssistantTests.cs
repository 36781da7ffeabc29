/*
 * Tests each timer-style assistant that AssistantSelector picks for a recipe's cook scenario.
 * ScenarioOf fetches the recipe from the fixture's server, builds its presentation and returns the
 * single cook scenario. Open attaches a Screen presenter, and the tests press its buttons while
 * Until polls the assistant. Screen records each tick's instruction title and answers every
 * time-picker request with its Picked value, which sets how long the timers run. The constructor
 * runs per test with a new data folder and fresh registrations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.Core.CookAssistant;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Platform.Services;
using BrileRia.Services;
using BrileRia.Start;
using RecipeDatabaseClient;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.Models;
using RecipeDatabaseClient.RecipePresentation;
using Xamarin.Forms;
using Xunit;
using RecipeClient = RecipeDatabaseClient.Client;

namespace Tests.Assistants
{
    /// <summary>
    /// The timer cook assistants: from a recipe's scenario to its assistant, driven as the assistant screen does.
    /// </summary>
    public class TimerAssistantTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public TimerAssistantTests(RecipeServerFixture server)
        {
            _server = server;
            AppStart.InitData(RecipeServerFixture.NewDataFolder());
            AppStart.Register(server.BaseUrl.ToString());
        }

        /// <summary>
        /// Gives LoadRecipe fixed label texts for building the presentation.
        /// </summary>
        private class Texts : ITranslationProvider
        {
            public string Accessories => "Utensils:";
            public string CookTime => "Cooking time:";
            public string PreparationTime => "Preparation time:";
            public string Persons => "Persons:";
        }

        /// <summary>
        /// The assistant screen: its buttons call the assistant, its time picker gives the time the user picks.
        /// </summary>
        private class Screen : IPresenter
        {
            /// <summary>
            /// Set by Open before the screen is attached, so that button forwards and Tick can
            /// reach the assistant.
            /// </summary>
            public Assistant Assistant;
            public TimeSpan Picked;
            public readonly List<string> Shown = new List<string>();

            public bool UpperButtonIsEnabled { get; set; }
            public bool LowerButtonIsEnabled { get; set; }
            public bool StopButtonIsEnabled { get; set; }

            public void UpperButtonClicked() => Assistant.OnUpperButtonClicked();
            public void LowerButtonClicked() => Assistant.OnLowerButtonClicked();
            public void StopButtonClicked() => Assistant.Stop();

            /// <summary>
            /// Locked because ticks may come from a thread other than the test's.
            /// </summary>
            public void Tick()
            {
                lock (Shown)
                    Shown.Add(Assistant.CurrentInstruction?.Instruction?.Title);
            }

            /// <summary>
            /// Calls picked synchronously with Picked and replaceExisting false, so no time passes
            /// waiting for a user.
            /// </summary>
            public void ShowTimePickerAsync(Dictionary<DiscreteParameter, double> parameters, Action<(TimeSpan value, bool replaceExisting)> picked)
                => picked((Picked, false));
        }

        private Task<AbstractScenario> ScenarioOf(string label) => ScenarioOf(_server, label);

        /// <summary>
        /// The cook scenario of the recipe of the label on the server.
        /// </summary>
        internal static async Task<AbstractScenario> ScenarioOf(RecipeServerFixture server, string label)
        {
            // A new client is made per call and disposed on return. The search uses a page size of
            // 20, Single demands exactly one match, and the detail is fetched for 2 persons.
            using var client = new RecipeClient(server.BaseUrl);
            var page = await client.GetPagedResult<Recipe>(new SearchText(label), 20, new Uri(server.BaseUrl, "recipe/"), false, CancellationToken.None);
            var detail = await client.GetRecipe(page.Items.Single(), 2, CancellationToken.None);
            var collection = new CollectionRecipe();
            collection.LoadRecipe(new Texts(), detail, detail.RecipeEntities[0]);
            // Single throws unless exactly one section across all categories has a cook scenario.
            return collection.Categories.SelectMany(category => category.Sections).Single(section => section.HasCookScenario).CookScenario;
        }

        private static Screen Open(Assistant assistant, int pickedSeconds)
        {
            // The presenter is attached after selection, and pickedSeconds becomes the time that
            // every time picker returns.
            var screen = new Screen { Assistant = assistant, Picked = TimeSpan.FromSeconds(pickedSeconds) };
            assistant.Presenter = screen;
            return screen;
        }

        /// <summary>
        /// Checks up to 200 times with 50 ms pauses, about 10 s. It then asserts the condition once
        /// more, so a timeout fails through Assert.True.
        /// </summary>
        internal static async Task Until(Func<bool> condition)
        {
            for (var waited = 0; !condition() && waited < 200; waited++)
                await Task.Delay(50);
            Assert.True(condition());
        }

        [Fact]
        public async Task TimerRecipeRunsFromStartThroughPauseAndResumeToItsEndWithANotification()
        {
            var assistant = new AssistantSelector().Select(await ScenarioOf("Vegetable soup"));
            var screen = Open(Assert.IsType<TimerAssistant>(assistant), 2);
            var notifications = (LocalNotificationService)DependencyService.Get<ILocalNotificationService>();
            // The selected assistant is Ready before any button is pressed.
            Assert.Equal(AssistantStateEnum.Ready, assistant.CurrentState.State);

            screen.LowerButtonClicked();
            Assert.Equal(AssistantStateEnum.Timer, assistant.CurrentState.State);
            Assert.Equal("Cooking", assistant.CurrentInstruction.Instruction.Title);
            screen.UpperButtonClicked();
            Assert.Equal(AssistantStateEnum.Standby, assistant.CurrentState.State);
            screen.UpperButtonClicked();
            Assert.Equal(AssistantStateEnum.Timer, assistant.CurrentState.State);

            await Until(() => assistant.CurrentState.State == AssistantStateEnum.Idle);
            Assert.Equal(CookInstruction.CookState.End, assistant.CurrentInstruction.State);
            Assert.False(screen.UpperButtonIsEnabled);
            await Until(() => notifications.Scheduled.Any(n => n.Type == NotificationType.TimerDone && n.Body == "Cooking time is over"));
            // The end title reaches the screen through a tick after the timer has finished.
            await Until(() => screen.Shown.Contains("Cooking time is over"));
        }

        [Fact]
        public async Task AResumedTimerGoesOnWithTheTimeLeft()
        {
            var assistant = Assert.IsType<TimerAssistant>(new AssistantSelector().Select(await ScenarioOf("Vegetable soup")));
            var screen = Open(assistant, 3);
            // Reflection reads the private _currentTimerValue field. If that field is renamed,
            // GetField returns null and GetValue below throws.
            var timeLeft = typeof(TimerAssistant).GetField("_currentTimerValue", BindingFlags.NonPublic | BindingFlags.Instance);

            screen.LowerButtonClicked();
            // With 3 s picked, waiting for exactly 2 s left means one second has run; pause and
            // resume then follow at once.
            await Until(() => (TimeSpan)timeLeft.GetValue(assistant) == TimeSpan.FromSeconds(2));
            screen.UpperButtonClicked();
            screen.UpperButtonClicked();
            await Task.Delay(300);
            Assert.Equal(AssistantStateEnum.Timer, assistant.CurrentState.State);
            // 300 ms after the resume, the time left must not exceed 2 s, so the timer did not
            // restart from the picked 3 s.
            Assert.True((TimeSpan)timeLeft.GetValue(assistant) <= TimeSpan.FromSeconds(2));
            await Until(() => assistant.CurrentState.State == AssistantStateEnum.Idle);
        }

        [Fact]
        public async Task SoftCookingStepWithoutTimeWaitsForTheUser()
        {
            // For this recipe, a step without a time holds the assistant in Standby until the
            // upper button is pressed.
            var assistant = Assert.IsType<SoftCookingAssistant>(new AssistantSelector().Select(await ScenarioOf("Basmati rice")));
            var screen = Open(assistant, 1);

            screen.LowerButtonClicked();
            await Until(() => assistant.CurrentState.State == AssistantStateEnum.Standby);
            Assert.Equal("Cover completely and close Pressure", assistant.CurrentInstruction.Instruction.Title);

            screen.UpperButtonClicked();
            // The upper click moves on to the next instruction at once; the step after it then
            // runs to the end on its own.
            Assert.Equal("Cook at medium heat", assistant.CurrentInstruction.Instruction.Title);
            await Until(() => assistant.CurrentState.State == AssistantStateEnum.Idle);
            Assert.Equal("Rice is ready", assistant.CurrentInstruction.Instruction.Title);
        }

        [Fact]
        public async Task BoilCookingGoesThroughItsOwnSteps()
        {
            var assistant = Assert.IsType<BoilCookingAssistant>(new AssistantSelector().Select(await ScenarioOf("Soft boiled eggs")));
            var screen = Open(assistant, 1);

            screen.LowerButtonClicked();
            Assert.Equal("Boil at high heat", assistant.CurrentInstruction.Instruction.Title);
            await Until(() => assistant.CurrentState.State == AssistantStateEnum.Idle);
            Assert.Equal(CookInstruction.CookState.End, assistant.CurrentInstruction.State);
            // "Adjust heat" is checked among all ticked titles, since by the end the current
            // instruction has moved past it.
            Assert.Contains("Adjust heat", screen.Shown);
        }

        [Fact]
        public async Task BoilSoftBoilsForTheBoilDurationThenCooksSoftlyForTheSoftDurationChosenWithTheUpperButton()
        {
            var assistant = Assert.IsType<BoilSoftCookingAssistant>(new AssistantSelector().Select(await ScenarioOf("Boiled potatoes")));
            var screen = Open(assistant, 1);

            screen.LowerButtonClicked();
            Assert.Equal("Cooking ongoing", assistant.CurrentInstruction.Instruction.Title);
            // Duration holds the instruction's own time: 5 minutes for boiling here, and 20 for
            // the soft-cooking step below.
            Assert.Equal(TimeSpan.FromMinutes(5), assistant.CurrentInstruction.Instruction.Duration);
            // The upper button during boiling sets SoftCookingState, which leads to the
            // SoftCooking step that the next Until waits for.
            screen.UpperButtonClicked();
            Assert.True(assistant.SoftCookingState);

            await Until(() => assistant.CurrentInstruction.State == CookInstruction.CookState.SoftCooking);
            Assert.Equal(AssistantStateEnum.Timer, assistant.CurrentState.State);
            Assert.Equal(TimeSpan.FromMinutes(20), assistant.CurrentInstruction.Instruction.Duration);
            await Until(() => assistant.CurrentState.State == AssistantStateEnum.Idle);
            Assert.Equal("Boiling is ready", assistant.CurrentInstruction.Instruction.Title);
        }

        [Fact]
        public async Task DuromaticStepsFollowThePressureReleaseAndLevel()
        {
            var stew = Assert.IsType<DuromaticScenario>(await ScenarioOf("Beef stew"));
            // One instruction set uses the stew's own release and level, and the other uses Fast
            // release at the Mid ring. Their release lines and boiling animations must differ:
            // natural/high gives HoldRing2, fast/mid gives HoldRing1.
            var natural = new DuromaticInstructions(stew.PressureRelease, stew.PressureLevel);
            var fast = new DuromaticInstructions(new PressureRelease { Value = PressureReleaseKind.Fast }, new PressureLevel { Value = PressureLevelRing.Mid });

            var release = natural.Single(step => step.State == CookInstruction.CookState.PressureRelease).Instruction;
            Assert.Contains("Let the pressure fall by itself", release.Lines);
            Assert.Contains("Release the steam quickly with the valve", fast.Single(step => step.State == CookInstruction.CookState.PressureRelease).Instruction.Lines);
            Assert.Equal(CookAnimations.Animation.DuromaticHoldRing2, natural.Single(step => step.State == CookInstruction.CookState.Boiling).Instruction.CurrentAnimation);
            Assert.Equal(CookAnimations.Animation.DuromaticHoldRing1, fast.Single(step => step.State == CookInstruction.CookState.Boiling).Instruction.CurrentAnimation);

            var assistant = Assert.IsType<DuromaticAssistant>(new AssistantSelector().Select(stew));
            var screen = Open(assistant, 1);
            // On this assistant, the first upper click reaches Standby on the lid step, and the
            // second moves on to heating.
            screen.UpperButtonClicked();
            Assert.Equal(AssistantStateEnum.Standby, assistant.CurrentState.State);
            Assert.Equal("Put lid on pot", assistant.CurrentInstruction.Instruction.Title);
            screen.UpperButtonClicked();
            Assert.Equal("Heat to high heat", assistant.CurrentInstruction.Instruction.Title);
            // Stop ends the assistant so that no timer keeps running after the test.
            screen.StopButtonClicked();
        }
    }
}
