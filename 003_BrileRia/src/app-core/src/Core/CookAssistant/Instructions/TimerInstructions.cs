using System.Collections.Generic;
using RecipeDatabaseClient.Cooking.Scenario;
using System.Runtime.CompilerServices;

namespace BrileRia.Core.CookAssistant.Instructions
{
    /// <summary>
    /// Parent class for all timed cooking recipes.
    /// </summary>
    public class TimerInstructions : CookInstructions
    {
        private readonly List<CookInstruction> _all;

        public override List<CookInstruction> AllInstructions => _all;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimerInstructions()
        {
            _all = new List<CookInstruction>
            {
                new CookInstruction(default, null),
                new CookInstruction(default, null),
                new CookInstruction(default, null),
                new CookInstruction(default, null),
                new CookInstruction(default, null)
            };
        }

        /// <summary>
        /// Fits the steps to the scenario: the steps a subclass set stay (its unused places go); the plain timer's steps
        /// are the cooking of the scenario's cook time and its end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(AbstractScenario scenario)
        {
            if (AllInstructions.Exists(instruction => instruction.Instruction != null))
            {
                AllInstructions.RemoveAll(instruction => instruction.Instruction == null);
                return;
            }

            var cooking = new Instruction(
                "Cooking",
                (scenario as TimerScenario)?.CookTime?.Time,
                new[] { "Cook for the time of the recipe." },
                "Time for cooking is tracked",
                CookAnimations.Animation.SandClock);
            cooking.NextInstruction = new Instruction(
                "Cooking time is over",
                null,
                new[] { "Your food is ready." },
                "",
                CookAnimations.Animation.Finish);

            AllInstructions.Clear();
            AllInstructions.Add(new CookInstruction(CookInstruction.CookState.Running, cooking));
            AllInstructions.Add(new CookInstruction(CookInstruction.CookState.End, cooking.NextInstruction));
        }
    }
}
