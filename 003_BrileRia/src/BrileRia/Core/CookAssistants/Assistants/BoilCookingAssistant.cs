/*
 * Timer assistant for boiling that builds its instructions lazily on first access and needs no
 * extra setup from the scenario.
 */
using BrileRia.Core.CookAssistant.Instructions;


namespace BrileRia.Core.CookAssistant.Assistants
{
    public class BoilCookingAssistant : TimerAssistant
    {
        private BoilCookingInstructions _instructions;

        /// <summary>
        /// The first read creates the instructions, and every later read reuses that same object.
        /// </summary>
        protected override CookInstructions Instructions => _instructions ?? (_instructions = new BoilCookingInstructions());

        protected override void InitializeTimerAssistant(RecipeDatabaseClient.Cooking.Scenario.AbstractScenario scenario)
        {
        }
    }
}
