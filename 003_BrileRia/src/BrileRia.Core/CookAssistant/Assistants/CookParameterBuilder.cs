/*
 * Holds the pot size taken from a cooking scenario together with fixed cooking parameters. Filling
 * is capped at 68 percent, or 50 for expanding food. The constructor converts CookwareVariation to
 * a PotSize and runs CheckPotSize unless told not to.
 */
using RecipeDatabaseClient.Cooking.Scenario;

namespace BrileRia.Core.CookAssistant.Assistants {
	using ComfortControl;
	using System;

	public partial class CookParameterBuilder {
		const int MaxPotFillingPercent = 68;
		const int MaxPotFillingPercentExpandingFood = 50;

		private readonly PotSize _potSize;
		private CookControllerScenario _scenario;

		/// <summary>
		/// If instantlyCheckPotsize is false, the pot-size check is skipped during construction.
		/// </summary>
		public CookParameterBuilder(CookControllerScenario scenario, bool instantlyCheckPotsize = true) {
			_scenario = scenario;
			_potSize = ToPotSize(scenario.CookwareVariation);
			if (instantlyCheckPotsize) {
				CheckPotSize();
			}
		}

		/// <summary>
		/// These four parameters are fixed values and are not read from the scenario.
		/// </summary>
		private Cooling Cooling => Cooling.passive;
		private FoodKind FoodKind => FoodKind.big_pieces;
		private FoodAddingPoint FoodAddPoint => FoodAddingPoint.FromBeginning;
		private CookControlStrategy CookControlStrategy => CookControlStrategy.defensive;

		private PotFilling PotFilling => ToPotFilling(FillingPercent);

		/// <summary>
		/// Defaults to the 68 percent cap. The liter fields start at zero until they are set.
		/// </summary>
		public class PotTooSmallException : ArgumentException {
			public int MaxAllowedFillingPercent = MaxPotFillingPercent;
			public float LitersOfPot = 0;
			public float NeededLiters = 0;
		}
	}
}
