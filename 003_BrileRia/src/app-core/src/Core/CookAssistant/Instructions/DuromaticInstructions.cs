/*
 * Builds the five-step pressure-cooker sequence: close the lid, heat up, cook for 15 minutes,
 * release pressure for 7 minutes and soft-cook in the open pot for 5 minutes. The release step's
 * text comes from the chosen pressure-release method. The pressure level picks the heat-up and
 * cooking animations after those steps are created. Steps are chained through NextInstruction and
 * fill all five placeholder slots from the base, so Initialize keeps every one.
 */
using System;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters;

namespace BrileRia.Core.CookAssistant.Instructions
{
    public class DuromaticInstructions : TimerInstructions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DuromaticInstructions(PressureRelease pressureRelease, PressureLevel pressureLevel)
        {
            var currentTimerIndex = 0;

            var ready = new Instruction(
                "Put lid on pot",
                null,
                new[]
                {
                    "You will find the heat up time in the recipe.",
                    "",
                    "",
                    ""
                },
                "",
                CookAnimations.Animation.DuromaticLidClosed);

            var maxHeat = new Instruction(
                "Heat to high heat",
                null,
                new[]
                {
                    "You will find the heat up time in the recipe.",
                    "",
                    "",
                    ""
                },
                "",
                CookAnimations.Animation.DuromaticHeatup);

            var cooking = new Instruction(
                "Cooking",
                TimeSpan.FromMinutes(15),
                new[]
                {
                    "",
                    "Reduce heat to medium or low if vapor is",
                    "visibly escaping the valve.",
                    ""
                },
                "",
                CookAnimations.Animation.DuromaticSimmering);

            // Takes its lines from PressureReleaseInstruction.Of rather than a fixed array, so the
            // wording follows the pressureRelease argument.
            var takeInUnder = new Instruction(
                "Release pressure",
                TimeSpan.FromMinutes(7),
                PressureReleaseInstruction.Of(pressureRelease),
                "",
                CookAnimations.Animation.DuromaticSteamReleaseManual);

            var softCooking = new Instruction(
                "Soft-cooking in open pot",
                TimeSpan.FromMinutes(5),
                new[]
                {
                    "Soft-cook for a moment.",
                    "You can now open the pot and serve.",
                    "",
                    ""
                },
                "",
                CookAnimations.Animation.DuromaticSimmering);
            
            ready.NextInstruction = maxHeat;
            // Overwrites the animation passed to maxHeat's constructor, so the value given there
            // is only the fallback choice.
            SetInitialAnimationFor(pressureLevel, maxHeat);
            maxHeat.NextInstruction = cooking;
            SetAnimationFor(pressureLevel, cooking);
            cooking.NextInstruction = takeInUnder;
            takeInUnder.NextInstruction = softCooking;
            // Slots 0 to 4 are filled in order by pre-increment. Initial, Running, Boiling,
            // PressureRelease and End tag the steps, with the soft-cooking step as End.
            AllInstructions[currentTimerIndex] = new CookInstruction(CookInstruction.CookState.Initial, ready);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.Running, maxHeat);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.Boiling, cooking);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.PressureRelease, takeInUnder);
            AllInstructions[++currentTimerIndex] = new CookInstruction(CookInstruction.CookState.End, softCooking);
        }
        
        /// <summary>
        /// Chooses the heat-up animation by pressure ring: Mid gives DuromaticRing1 and High gives
        /// DuromaticRing2. Anything else, including a null pressureLevel through the
        /// null-conditional, gives the plain DuromaticHeatup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetInitialAnimationFor(PressureLevel pressureLevel, Instruction instruction)
        {
            switch (pressureLevel?.Value)
            {
                case PressureLevelRing.Mid:
                    instruction.CurrentAnimation = CookAnimations.Animation.DuromaticRing1;
                    break;
                case PressureLevelRing.High:
                    instruction.CurrentAnimation = CookAnimations.Animation.DuromaticRing2;
                    break;
                default:
                    instruction.CurrentAnimation = CookAnimations.Animation.DuromaticHeatup;
                    break;
            }
        }

        /// <summary>
        /// Same selection for the cooking step: Mid holds on ring 1 and High on ring 2. Other or
        /// missing levels fall back to DuromaticSimmering, the value the step was built with.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAnimationFor(PressureLevel pressureLevel, Instruction instruction)
        {
            switch (pressureLevel?.Value)
            {
                case PressureLevelRing.Mid:
                    instruction.CurrentAnimation = CookAnimations.Animation.DuromaticHoldRing1;
                    break;
                case PressureLevelRing.High:
                    instruction.CurrentAnimation = CookAnimations.Animation.DuromaticHoldRing2;
                    break;
                default:
                    instruction.CurrentAnimation = CookAnimations.Animation.DuromaticSimmering;
                    break;
            }
        }
    }
}
