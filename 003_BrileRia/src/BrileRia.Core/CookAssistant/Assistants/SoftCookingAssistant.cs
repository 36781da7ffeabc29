/*
 * Soft-cooking timer assistant that builds its instructions and takes the timer length from the
 * scenario's soft cook time.
 */
using BrileRia.Core.CookAssistant.Instructions;
using RecipeDatabaseClient.Cooking.Scenario;

namespace BrileRia.Core.CookAssistant.Assistants {
	/// <summary>
	/// Soft Cooking Assistant
	/// </summary>
	public class SoftCookingAssistant : TimerAssistant {
		private SoftCookingInstructions _instructions;

		protected override CookInstructions Instructions => _instructions;

		/// <summary>
		/// The scenario must be a SoftCookingScenario, or the casts throw. TimerDuration is set
		/// after the base setup returns, so it holds this value when the method ends.
		/// </summary>
		protected override void InitializeTimerAssistant(AbstractScenario scenario) {
			base.InitializeTimerAssistant(scenario);

			// Load all steps
			_instructions = ((SoftCookingInstructions)InstructionFactory.CreateInstructions(scenario));
			TimerDuration = ((SoftCookingScenario)scenario).CookTimeSoft.Time;
			_instructions.Initialize(scenario);
		}
	}
}
