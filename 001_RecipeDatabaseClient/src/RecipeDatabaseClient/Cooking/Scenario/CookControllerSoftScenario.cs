/*
 * Narrows the cook controller scenario to setups that carry a boil or soft cook time. It needs
 * only those two types, but through its base it takes all 17 of CookControllerScenario's types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Scenario
{
    public class CookControllerSoftScenario : CookControllerScenario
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

        public CookTimeBoil CookTimeBoil
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // CookTimeBoil and CookTimeSoft both derive from CookTime but not from each other,
                // so each lookup matches only its own type.
                return Parameters.FirstOrDefault(parameter => parameter is CookTimeBoil) as CookTimeBoil;
            }
        }

        public CookTimeSoft CookTimeSoft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is CookTimeSoft) as CookTimeSoft;
            }
        }

        public override CookTime CookTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.CookTime;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookControllerSoftScenario()
        {
            // Compared with CookControllerScenario: with just both cook times, this scores 2 and
            // wins on the shorter list. Adding Temperature gives the base scenario 3, so the base
            // ranks higher.
            _neededParameters = new List<Type>
            {
                typeof(CookTimeBoil),
                typeof(CookTimeSoft)
            };
        }
    }
}
