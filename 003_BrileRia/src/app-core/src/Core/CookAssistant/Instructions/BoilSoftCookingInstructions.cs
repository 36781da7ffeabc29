/*
 * Defines a four-step pressure boiling sequence: a start prompt, one minute of timed cooking, an
 * untimed soft-cooking step and a finish step, chained through NextInstruction. It overrides
 * AllInstructions with its own four-entry list, so the five placeholders the base constructor
 * builds are never exposed. When Initialize runs, it finds non-null steps and removes nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters;

namespace BrileRia.Core.CookAssistant.Instructions
{
    public class BoilSoftCookingInstructions : TimerInstructions
    {
        /// <summary>
        /// Set at the end of the constructor; the base class's own list stays private to it and is
        /// not reached through AllInstructions here.
        /// </summary>
        private readonly List<CookInstruction> _all;

        public override List<CookInstruction> AllInstructions => _all;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BoilSoftCookingInstructions()
        : base()
        {
            // Passes null as the duration, unlike the one-minute running step.
            var ready = new Instruction(
                "Ready to boil",
                null,
                new[]
                {
                    "First press the red button or tap the Start button."
                },
                "Waiting for start...",
                CookAnimations.Animation.SandClock);

            var running = new Instruction(
                "Cooking ongoing",
                TimeSpan.FromMinutes(1),
                new[]
                {
                    "Pressure is building up. This will be indicated by the hissing sound of the pressure regulator."
                },
                "Cooking ongoing",
                CookAnimations.Animation.SandClock);

            var softCooking = new Instruction(
                "Time to cook some more",
                null,
                new[]
                {
                    "Reduce to low heat for a simmering sound.",
                },
                "Cooking ongoing",
                CookAnimations.Animation.SandClock);

            var end = new Instruction(
                "Boiling is ready",
                null,
                new[]
                {
                    "First press the red button or tap the Start button."
                },
                "Waiting for start...",
                CookAnimations.Animation.Finish);

            ready.NextInstruction = running;
            running.NextInstruction = softCooking;
            softCooking.NextInstruction = end;
            // List order is the step order, and each entry carries a distinct state: Initial,
            // Running, SoftCooking, End.
            _all = new List<CookInstruction>
            {
                new CookInstruction(CookInstruction.CookState.Initial, ready),
                new CookInstruction(CookInstruction.CookState.Running, running),
                new CookInstruction(CookInstruction.CookState.SoftCooking, softCooking),
                new CookInstruction(CookInstruction.CookState.End, end),
            };
        }
    }
}
