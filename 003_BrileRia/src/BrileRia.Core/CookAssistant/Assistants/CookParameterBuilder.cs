using RecipeDatabaseClient.Cooking.Scenario;

namespace BrileRia.Core.CookAssistant.Assistants {
	using ComfortControl;
	using System;

	public partial class CookParameterBuilder {
		const int MaxPotFillingPercent = 68;
		const int MaxPotFillingPercentExpandingFood = 50;

		private readonly PotSize _potSize;
		private CookControllerScenario _scenario;

		public CookParameterBuilder(CookControllerScenario scenario, bool instantlyCheckPotsize = true) {
			_scenario = scenario;
			if (instantlyCheckPotsize) {
				CheckPotSize();
			}
		}

		private Cooling Cooling => Cooling.NoCooling;
		private FoodKind FoodKind => FoodKind.Solid;
		private FoodAddingPoint FoodAddPoint => FoodAddingPoint.BeforeCooking;
		private CookControlStrategy CookControlStrategy => CookControlStrategy.SoftStrategy;

		private PotFilling PotFilling => _scenario.PotFilling;

		public class PotTooSmallException : ArgumentException {
			public int MaxAllowedFillingPercent = MaxPotFillingPercent;
			public float LitersOfPot = 0;
			public float NeededLiters = 0;
		}
	}
}
