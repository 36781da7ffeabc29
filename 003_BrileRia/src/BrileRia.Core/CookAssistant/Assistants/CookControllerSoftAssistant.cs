namespace BrileRia.Core.CookAssistant.Assistants {
	using System;
	using RecipeDatabaseClient.Cooking.Scenario;
	using ComfortControl;
	using Communication.DuromaticComfort;
	using Instructions;
	using BrileRia.Core.CookAssistant.Parameters;

	public class CookControllerSoftAssistant : CookControllerAssistant {
		private CookControllerSoftInstructions _instructions;

		protected override CookInstructions Instructions => _instructions;

		protected override void InitializeBluetooth() { }

		protected override void LoadInstructions(bool guidedCooking) {
			// Load all steps
#if OTHER_APP_FRAMEWORK
			_instructions = ((CookControllerSoftInstructions)InstructionFactory.CreateInstructions(CookingScenario.CookScenario));
			_instructions.Initialize(CookingScenario.CookScenario);
			_instructions.GuidedCooking = guidedCooking;
			_instructions.PropertyChanged += _instructions_PropertyChanged;
#else
			_instructions = (CookControllerSoftInstructions)InstructionFactory.CreateInstructions(_scenario);
#endif
		}

		protected override void HandlePowerOff() {
#if OTHER_APP_FRAMEWORK
			_instructions.SetState(CookInstructions.CookState.Cooloff);
			OnWishForceState(NotifyState.Sleep);
#endif
		}

		public override void SetNewCookTime(TimeSpan cookTime) { }

		protected override void OnSetupNewCookTime() { }

		protected override void GetSavedTemperature() { }

#if OTHER_APP_FRAMEWORK
		private void OnPickedNewCookTime(TimeSpan ts, bool update) {
			if (update) { PickedTimerValue = ts; }
			_instructions.SelectedCookTime = ts;
			OnWishForceState(NotifyState.Cook);
		}
#endif
	}
}
