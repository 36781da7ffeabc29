using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Models;

namespace BrileRia.Core.CookAssistant.Assistants {
	using System;
	using System.Linq;
	using ComfortControl;
	using ComfortControl.Facade;

	public partial class CookParameterBuilder {
		/// <summary>
		/// The share of the pot the food fills: the recipe's filling amount for its persons, scaled to the persons cooked for.
		/// </summary>
		private double FillingPercent {
			get {
				double percent = _scenario.FillingAmount?.Quantity ?? 0;
				return _scenario.PersonsOriginal > 0 ? percent * _scenario.PersonsCalculated / _scenario.PersonsOriginal : percent;
			}
		}

		private bool ExpandingFood => _scenario.ExpandingFood?.Value ?? false;

		/// <summary>
		/// Throws a <see cref="PotTooSmallException"/> when the food fills more of the pot than allowed:
		/// 68 %, 50 % for food that expands.
		/// </summary>
		public void CheckPotSize() {
			int maxPercent = ExpandingFood ? MaxPotFillingPercentExpandingFood : MaxPotFillingPercent;
			if (FillingPercent > maxPercent) {
				float litersOfPot = _scenario.CookwareVariation?.Volume ?? (float)_potSize;
				throw new PotTooSmallException {
					MaxAllowedFillingPercent = maxPercent,
					LitersOfPot = litersOfPot,
					NeededLiters = (float)(litersOfPot * FillingPercent / 100)
				};
			}
		}

		/// <summary>
		/// The scenario's parameters as the cook controller takes them.
		/// </summary>
		public CookParameters Build() {
			return new CookParameters {
				CookTime = _scenario.CookTime?.Time ?? TimeSpan.Zero,
				SoftCookTime = _scenario.Parameters.OfType<CookTimeSoft>().FirstOrDefault()?.Time,
				Temperature = (int)(_scenario.Temperature?.Quantity ?? 100),
				VolumeFactor = (float)(_scenario.VolumeFactor?.Quantity ?? 1),
				PotFilling = PotFilling,
				PotSize = _potSize,
				FoodKind = _scenario.FoodKind == null ? FoodKind : ToFoodKind(_scenario.FoodKind.Value),
				CookStrategy = _scenario.CookStrategy?.Value == CookStrategyKind.Boil ? CookControlStrategy.boiling : CookControlStrategy,
				// before, after reaching the temperature, during cooking: from the beginning, in hot, in boiling liquid
				AddPoint = _scenario.FoodAddPoint == null ? FoodAddPoint : (FoodAddingPoint)_scenario.FoodAddPoint.Value,
				Cooling = _scenario.PressureRelease == null ? Cooling : ToCooling(_scenario.PressureRelease.Value),
				FragileFood = _scenario.FragileFood?.Value ?? false,
				HotStart = _scenario.HotStart?.Value ?? false,
				Sieve = _scenario.Sieve?.Value ?? false,
				MaxHeat = (int)(_scenario.MaxHeatPower?.Quantity ?? 0),
				FoamOrSwell = ExpandingFood
			};
		}

		/// <summary>
		/// The controller's pot sizes are named after their liters.
		/// </summary>
		private static PotSize ToPotSize(CookwareVariation variation) => (PotSize)(short)Math.Round(variation?.Volume ?? (float)PotSize.DM22_4_L);

		/// <summary>
		/// The filling step nearest to the share of the pot filled.
		/// </summary>
		private static PotFilling ToPotFilling(double percent) =>
			Enum.GetValues<PotFilling>().OrderBy(filling => Math.Abs((short)filling - percent)).First();

		private static FoodKind ToFoodKind(FoodKindEnum foodKind) {
			switch (foodKind) {
				case FoodKindEnum.Macaronis:
					return FoodKind.big_in_liquid;
				case FoodKindEnum.Rice:
					return FoodKind.pasty;
				case FoodKindEnum.Vegetables:
					return FoodKind.small_pieces;
				default:
					return FoodKind.big_pieces;
			}
		}

		private static Cooling ToCooling(PressureReleaseKind pressureRelease) {
			switch (pressureRelease) {
				case PressureReleaseKind.Fast:
					return Cooling.fast;
				case PressureReleaseKind.Slow:
					return Cooling.slow;
				default:
					return Cooling.passive;
			}
		}
	}
}
