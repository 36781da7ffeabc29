using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.RecipePresentation
{
    public partial class CookSetup
    {
        private CookScenarioBuilder _scenarioBuilder;

        private CookScenarioBuilder ScenarioBuilder => _scenarioBuilder ??= new CookScenarioBuilder(this);

        /// <summary>
        /// The scenario to cook this setup with, built from its parameters and cookware; <c>null</c> if none fits.
        /// </summary>
        public AbstractScenario Scenario => ScenarioBuilder.Scenario;

        /// <summary>
        /// The cookware the setup is cooked in (a <see cref="Cooking.Cookware.AbstractCookware"/>), if it has any.
        /// </summary>
        public Cookware Cookware => ScenarioBuilder.Cookware;
    }
}
