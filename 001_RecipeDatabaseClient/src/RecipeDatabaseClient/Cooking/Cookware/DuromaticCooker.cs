/*
 * Cookware with the same scenario list as DuromaticComfort, which CookwareBuilder picks for its
 * own identification.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Scenario;

namespace RecipeDatabaseClient.Cooking.Cookware
{
    public class DuromaticCooker : AbstractCookware
    {
        private readonly List<Type> _supportedScenarios;

        public override List<Type> SupportedScenarios
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _supportedScenarios;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DuromaticCooker()
        {
            // This list only breaks ties. After the matched and needed counts are compared,
            // CookScenarioBuilder prefers a scenario type listed here over one that isn't.
            _supportedScenarios = new List<Type>
            {
                typeof(SoftCookingScenario),
                typeof(CookControllerSoftScenario)
            };
        }
    }
}
