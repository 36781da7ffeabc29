/*
 * Gives the four text lines of the pressure-release step, chosen by the release kind; in every
 * case the fourth line is empty.
 */
using RecipeDatabaseClient.Cooking.Parameters;

namespace BrileRia.Core.CookAssistant.Instructions
{
    /// <summary>
    /// The text lines of the pressure-release step for the recipe's kind of release.
    /// </summary>
    public static class PressureReleaseInstruction
    {
        public static string[] Of(PressureRelease pressureRelease)
        {
            // A null release, or any kind other than Natural and Slow, gets the quick-release
            // text; each call returns a new array.
            switch (pressureRelease?.Value)
            {
                case PressureReleaseKind.Natural:
                    return new[] { "Take the pot off the heat.", "Let the pressure fall by itself", "until the valve has sunk.", "" };
                case PressureReleaseKind.Slow:
                    return new[] { "Take the pot off the heat.", "Release the steam slowly with the valve", "in small steps.", "" };
                default:
                    return new[] { "Take the pot off the heat.", "Release the steam quickly with the valve", "or under cold water.", "" };
            }
        }
    }
}
