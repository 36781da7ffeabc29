/*
 * Builds a fixed three-step boiling sequence on the timer base. The steps are a high-heat boil for
 * 15 minutes, adjusting the heat for 25 minutes, then an untimed finish step. They are chained
 * through NextInstruction and written into the first three of the base's five placeholder slots.
 * The other two slots keep a null Instruction and are removed when Initialize runs.
 */
using RecipeDatabaseClient.Cooking.Parameters;
using System;
using System.Runtime.CompilerServices;

namespace BrileRia.Core.CookAssistant.Instructions
{
    public class BoilCookingInstructions : TimerInstructions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BoilCookingInstructions()
        : base()
        {
            var currentTimerIndex = 0;

            var i1 = new Instruction(
                "Boil at high heat",
                TimeSpan.FromMinutes(15),
                new[]
                {
                    "Boil for a moment",
                    "then reduce to medium heat."
                },
                "Waiting for boiling...",
                CookAnimations.Animation.SandClock);

            var i2 = new Instruction(
                "Adjust heat",
                TimeSpan.FromMinutes(25),
                new[]
                {
                    "Reduce to low heat or shut off."
                },
                "Time for cooking is tracked",
                CookAnimations.Animation.SandClock);

            var i3 = new Instruction(
                "Cooking time is over",
                null,
                new[]
                {
                    "Please take your food out of the hot water and enjoy!",
                    "Please empty the pot.",
                },
                "",
                CookAnimations.Animation.Finish);

            // Links are set once all three steps exist; i3 gets no successor, so the chain ends
            // there.
            i1.NextInstruction = i2;
            i2.NextInstruction = i3;
            
            // The first step is tagged Paused rather than Initial. Slots are filled by
            // pre-increment, so the indices come out 0, 1, 2.
            AllInstructions[currentTimerIndex] = new CookInstruction(CookInstruction.CookState.Paused, i1);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.Running, i2);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.End, i3);
        }
    }
}
