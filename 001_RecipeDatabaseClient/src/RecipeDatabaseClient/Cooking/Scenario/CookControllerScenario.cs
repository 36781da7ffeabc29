/*
 * Holds the widest set of cooking parameters and exposes each one as a typed lookup into the
 * Parameters list that CookScenarioBuilder fills. The builder creates this class through Activator
 * to read NeededParameters, so it needs a public parameterless constructor. A parameter counts as
 * needed only by its exact type. Each getter returns the first parameter of its type or null, so a
 * setup without a Temperature gives null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Scenario
{
    public class CookControllerScenario : AbstractScenario
    {
        private readonly List<Type> _neededParameters;
        private DiscreteFillingAmount _fillingAmountDiscrete;

        /// <summary>
        /// CookControllerSoftScenario takes this list as well as its own, because
        /// CookScenarioBuilder walks the base types.
        /// </summary>
        public override List<Type> NeededParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _neededParameters;
            }
        }

        public virtual CookTime CookTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // CookTimeBoil and CookTimeSoft derive from CookTime, so they are excluded
                // explicitly. With [CookTimeSoft, CookTime] this returns the second entry, and
                // with only a soft time it returns null.
                return Parameters
                    .FirstOrDefault(
                        parameter =>
                            parameter is CookTime && !(parameter is CookTimeBoil || parameter is CookTimeSoft)) as CookTime;
            }
        }

        public Temperature Temperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This matches with is, so a subclass instance would also match; only CookTime
                // needs an explicit exclusion, because its subtypes are parsed parameters too.
                return Parameters.FirstOrDefault(parameter => parameter is Temperature) as Temperature;
            }
        }

        public VolumeFactor VolumeFactor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is VolumeFactor) as VolumeFactor;
            }
        }

        public FillingAmount FillingAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is FillingAmount) as FillingAmount;
            }
        }

        public DiscreteFillingAmount FillingAmountDiscrete
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // This removes at most one existing DiscreteFillingAmount before adding the new
                // one, so repeated sets keep a single entry as long as the list held at most one
                // before.
                if (Parameters.Any(parameter => parameter is DiscreteFillingAmount))
                {
                    Parameters.Remove(Parameters.First(parameter => parameter is DiscreteFillingAmount));
                }

                Parameters.Add(value);
            }
        }

        public FoodKind FoodKind
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This returns the parameter object, not the enum; callers read its Value
                // themselves.
                return Parameters.FirstOrDefault(parameter => parameter is FoodKind) as FoodKind;
            }
        }

        public PressureRelease PressureRelease
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is PressureRelease) as PressureRelease;
            }
        }

        public Sieve Sieve
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is Sieve) as Sieve;
            }
        }

        public virtual ExpandingFood ExpandingFood
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return
                    Parameters.FirstOrDefault(parameter => parameter is ExpandingFood) as ExpandingFood;
            }
        }

        public double NeededPotLiters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// This is fixed to true for this scenario and for every subclass that doesn't override it.
        /// </summary>
        public override bool BluetoothNeeded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public WaterAmount WaterAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is WaterAmount) as WaterAmount;
            }
        }

        public MaxHeatPower MaxHeatPower
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is MaxHeatPower) as MaxHeatPower;
            }
        }

        public CookStrategy CookStrategy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is CookStrategy) as CookStrategy;
            }
        }

        public FragileFood FragileFood
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is FragileFood) as FragileFood;
            }
        }

        public FoodAddPoint FoodAddPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is FoodAddPoint) as FoodAddPoint;
            }
        }

        public HotStart HotStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is HotStart) as HotStart;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookControllerScenario()
        {
            // The list has seventeen types, including both cook time subtypes. A setup with
            // CookTime and Temperature scores 2 here. TimerScenario and DuromaticScenario drop out
            // because they don't take Temperature, and CookControllerSoftScenario scores 0 and is
            // dropped. Against a scenario with an equal score, this list's length of 17 makes this
            // scenario lose the tie.
            _neededParameters = new List<Type>
            {
                typeof(CookTimeSoft),
                typeof(CookTimeBoil),
                typeof(CookTime),
                typeof(Temperature),
                typeof(ExpandingFood),
                typeof(VolumeFactor),
                typeof(FillingAmount),
                typeof(DiscreteFillingAmount),
                typeof(FoodKind),
                typeof(PressureRelease),
                typeof(Sieve),
                typeof(WaterAmount),
                typeof(MaxHeatPower),
                typeof(CookStrategy),
                typeof(HotStart),
                typeof(FoodAddPoint),
                typeof(FragileFood)
            };
        }
    }
}
