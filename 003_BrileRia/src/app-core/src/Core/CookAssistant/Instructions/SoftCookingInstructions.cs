/*
 * Builds a five-step rice sequence on the timer base: 5 minutes loosely covered, an untimed step
 * to close the lid and valve, 10 minutes at medium heat, 20 minutes off the heat and a finish
 * step. The timed steps add up to 5 + 10 + 20 = 35 minutes, plus however long the untimed lid step
 * takes. Steps are chained through NextInstruction and fill all five placeholder slots, so
 * Initialize removes none.
 */
using System;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters;

namespace BrileRia.Core.CookAssistant.Instructions
{
    public class SoftCookingInstructions : TimerInstructions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SoftCookingInstructions()
        : base()
        {
            var currentTimerIndex = 0;

            var ready = new Instruction(
                "Rice added and loosely covered",
                TimeSpan.FromMinutes(5),
                new[]
                {
                    "Pay attention and regulate the heat",
                    "so not so much steam escapes",
                    "from the valve.",
                },
                 "",
                CookAnimations.Animation.SandClock);

            // Null duration: unlike its neighbours, this step has no timed length.
            var maxHeat = new Instruction(
                "Cover completely and close Pressure",
                null,
                new []
                {
                    "Put on the lid and close the valve.",
                    "",
                    "",
                    "",
                },
                "",
                CookAnimations.Animation.SandClock);

            var cooking = new Instruction(
                "Cook at medium heat",
                TimeSpan.FromMinutes(10),
                new[]
                {
                    "Do not lift lid.",
                    "Steam will make the sand clock jump up",
                    "and down. This is entirely normal.",
                    ""
                },
                "",
                CookAnimations.Animation.SandClock);

            var takeInUnder = new Instruction(
                "Turn off heat",
                TimeSpan.FromMinutes(20),
                new[]
                {
                    "The rice will have cooked by now.",
                    "It is now going to soften. You may open",
                    "the lid step by step to check the texture.",
                    ""
                },
                "",
                CookAnimations.Animation.SandClock);

            // Last in the chain; nothing is assigned to its NextInstruction.
            var end = new Instruction(
                "Rice is ready",
                null,
                new[]
                {
                    "Fluff the rice with a fork before eating.",
                },
                "",
                CookAnimations.Animation.Finish);
            
            ready.NextInstruction = maxHeat;
            maxHeat.NextInstruction = cooking;
            cooking.NextInstruction = takeInUnder;
            takeInUnder.NextInstruction = end;
            // The first step is tagged Paused, not Initial, and the 20-minute off-heat step is
            // tagged SoftCooking. Indices run 0 to 4 by pre-increment, matching the base's five
            // slots exactly. A sixth step would need Add, since setting index 5 on a five-entry
            // list throws ArgumentOutOfRangeException.
            AllInstructions[currentTimerIndex] = new CookInstruction(CookInstruction.CookState.Paused, ready);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.Running, maxHeat);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.Boiling, cooking);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.SoftCooking, takeInUnder);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.End, end);
        }
    }
}
