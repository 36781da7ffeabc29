/*
 * Extends the timer scenario with pressure level and pressure release. It takes CookTime through
 * its base but scores only on its own two types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Scenario
{
    public class DuromaticScenario : TimerScenario
    {
        private readonly List<Type> _neededParameters;

        public override List<Type> NeededParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _neededParameters;
            }
        }

        public PressureLevel PressureLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is PressureLevel) as PressureLevel;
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DuromaticScenario()
        {
            // With CookTime, PressureLevel and PressureRelease this scores 2, and both
            // TimerScenario and CookControllerScenario drop out because they don't take
            // PressureLevel. CookTime alone scores 0 here, so this scenario is dropped.
            _neededParameters = new List<Type>
            {
                typeof(PressureLevel),
                typeof(PressureRelease)
            };
        }
    }
}
