using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Cookware;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.RecipePresentation;
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Cooking.Scenario
{
    public class CookScenarioBuilder
    {
        private readonly CookwareBuilder _cookwareBuilder;
        private readonly ParameterBuilder _parameterBuilder;
        private readonly CookSetup _cookSetup;
        private readonly List<AbstractScenario> _supportedScenarios;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookScenarioBuilder(CookSetup setup)
        {

        }
    }
}
