/*
 * Boiling scenario that needs one boil cook time and finds that parameter by type in the inherited
 * parameter list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RecipeDatabaseClient.Cooking.Cookware;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Scenario
{
    /// <summary>
    /// Cooking scenario for boiling cooking.
    /// </summary>
    public class BoilCookingScenario : AbstractScenario
    {
        private readonly List<Type> _neededParameters;

        public override List<Type> NeededParameters { get => _neededParameters; }

        public BoilCookingScenario()
        {
            _neededParameters = new List<Type> { typeof(CookTimeBoil) };
        }

        public CookTimeBoil CookTimeBoil {
            // Returns the first CookTimeBoil in Parameters, or null when there is none;
            // FirstOrDefault throws if Parameters was never set.
            get => (CookTimeBoil) Parameters.FirstOrDefault(p => p is CookTimeBoil);
        }
    }
}
