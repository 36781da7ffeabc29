/*
 * Maps a scenario to its assistant's steps by its runtime type; only the Duromatic case hands
 * scenario data, its pressure release and level, to the steps.
 */
using System;
using RecipeDatabaseClient.Cooking.Scenario;

namespace BrileRia.Core.CookAssistant.Instructions
{
    /// <summary>
    /// The steps of a scenario's assistant.
    /// </summary>
    public static class InstructionFactory
    {
        public static CookInstructions CreateInstructions(AbstractScenario scenario)
        {
            // Cases are tried in order, so a scenario type that derives from a type listed earlier
            // takes the earlier case.
            switch (scenario)
            {
                case CookControllerSoftScenario _:
                    // Soft cook-controller steps are always built with a fixed false argument.
                    return new CookControllerSoftInstructions(false);
                case DuromaticScenario duromatic:
                    return new DuromaticInstructions(duromatic.PressureRelease, duromatic.PressureLevel);
                case TimerScenario _:
                    return new TimerInstructions();
                case SoftCookingScenario _:
                    return new SoftCookingInstructions();
                case BoilCookingScenario _:
                    return new BoilCookingInstructions();
                case BoilSoftCookingScenario _:
                    return new BoilSoftCookingInstructions();
                default:
                    // Null or any unlisted scenario type throws; for null the message ends in an
                    // empty name.
                    throw new ArgumentException($"No timer steps for {scenario?.GetType().Name}");
            }
        }
    }
}
