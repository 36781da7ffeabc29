/*
 * Scenario that needs both a boil time and a soft time, with one typed property for each that
 * finds the parameter in the inherited list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Scenario
{
    public class BoilSoftCookingScenario : AbstractScenario
    {
        private readonly List<Type> _neededParameters;

        public override List<Type> NeededParameters { get => _neededParameters; }

        public BoilSoftCookingScenario()
        {
            _neededParameters = new List<Type> { typeof(CookTimeBoil), typeof(CookTimeSoft) };
        }

        public CookTimeBoil CookTimeBoil {
            get => (CookTimeBoil) Parameters.FirstOrDefault(p => p is CookTimeBoil);
        }

        public CookTimeSoft CookTimeSoft {
            // Null when no CookTimeSoft is present; like CookTimeBoil, it throws when Parameters
            // is null because FirstOrDefault gets a null source.
            get => (CookTimeSoft) Parameters.FirstOrDefault(p => p is CookTimeSoft);
        }
    }
}
