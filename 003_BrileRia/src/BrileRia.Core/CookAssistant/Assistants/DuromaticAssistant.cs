/*
 * Timer-based assistant for Duromatic scenarios. Initialize builds and initializes the instruction
 * list before the base setup runs. The upper button starts from Ready, resumes from Standby unless
 * power-off handling takes over, and otherwise defers to the base.
 */
namespace BrileRia.Core.CookAssistant.Assistants {
	using BrileRia.Communication.DuromaticComfort;
	using BrileRia.Helpers;
	using BrileRia.Core.CookAssistant.Instructions;
	using BrileRia.Storage;
	using RecipeDatabaseClient.Cooking.Scenario;

	/// <summary>
	/// Duromatic Assistant
	/// </summary>
	public class DuromaticAssistant : TimerAssistant {
		public DuromaticAssistant() { }

		private DuromaticInstructions _instructions;
		protected override CookInstructions Instructions => _instructions;

		public override void Initialize(AbstractScenario scenario) {
			AssistantLogger.Instance().Log($"{nameof(DuromaticAssistant)}.Initialize.");

			// Load all steps
			_instructions = ((DuromaticInstructions)InstructionFactory.CreateInstructions(scenario));
			_instructions.Initialize(scenario);

			// Runs last, so Instructions already returns the initialized list when the base runs.
			base.Initialize(scenario);
		}

		public override void OnUpperButtonClicked() {
			AssistantLogger.Instance().Log($"{nameof(DuromaticAssistant)}.OnUpperButtonClicked. Current state: {CurrentState.State}");

			switch (CurrentState.State) {
				case AssistantStateEnum.Ready:
					Start();
					break;

				case AssistantStateEnum.Standby:
					// A true result means the power-off case was handled, so Resume is skipped.
					if (CheckAndHandlePowerOff()) break;
					Resume();
					break;

				default:
					base.OnUpperButtonClicked();
					break;
			}
		}

		protected override void OnTimerDoneNextInstruction() {
			// A null CurrentInstruction skips the effect and goes straight to the base.
			if (CurrentInstruction?.State == CookInstruction.CookState.Boiling) {
				OnWishStartCookingEffect();
			}

			base.OnTimerDoneNextInstruction();
		}
	}
}
