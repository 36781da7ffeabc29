using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Cookware;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.Models;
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
            _cookSetup = setup;
            _cookwareBuilder = new CookwareBuilder();
            _parameterBuilder = new ParameterBuilder();
            _supportedScenarios = new List<AbstractScenario>
            {
                new TimerScenario(),
                new SoftCookingScenario(),
                new DuromaticScenario(),
                new BoilCookingScenario(),
                new BoilSoftCookingScenario(),
                new CookControllerScenario(),
                new CookControllerSoftScenario()
            };
            Build();
        }

        /// <summary>
        /// The scenario that fits the cook setup, or <c>null</c> if none does.
        /// </summary>
        public AbstractScenario Scenario { get; private set; }

        /// <summary>
        /// The cookware of the cook setup, or <c>null</c> if it has none.
        /// </summary>
        public AbstractCookware Cookware { get; private set; }

        /// <summary>
        /// Parses the setup's parameters and picks the scenario that takes all of them and needs the most of them;
        /// on a tie the one that needs fewer parameters, then the one the cookware supports.
        /// </summary>
        private void Build()
        {
            var parameters = (_cookSetup.Parameters ?? new List<Parameter>())
                .Select(parameter => _parameterBuilder.GetParameter(parameter))
                .Where(parameter => parameter != null)
                .ToList();
            var cookwares = (_cookSetup.SupportedCookwares ?? new List<Models.Cookware>())
                .Select(cookware => _cookwareBuilder.GetCookware(cookware))
                .ToList();
            Cookware = cookwares.FirstOrDefault();
            var cookwareScenarios = Cookware?.SupportedScenarios ?? new List<Type>();

            Scenario = _supportedScenarios
                .Where(scenario => parameters.All(parameter => TakenParameters(scenario.GetType()).Contains(parameter.GetType())))
                .Select(scenario => new { Scenario = scenario, Needed = scenario.NeededParameters.Count(type => parameters.Any(parameter => parameter.GetType() == type)) })
                .Where(candidate => candidate.Needed > 0)
                .OrderByDescending(candidate => candidate.Needed)
                .ThenBy(candidate => candidate.Scenario.NeededParameters.Count)
                .ThenBy(candidate => cookwareScenarios.Contains(candidate.Scenario.GetType()) ? 0 : 1)
                .Select(candidate => candidate.Scenario)
                .FirstOrDefault();
            if (Scenario == null)
                return;

            Scenario.Parameters = parameters;
            Scenario.CookSetup = _cookSetup;
            Scenario.PersonsOriginal = _cookSetup.PersonsOriginal;
            Scenario.PersonsCalculated = _cookSetup.PersonsCalculated;
            Scenario.Cookwares = cookwares;
            Scenario.Cookware = Cookware;
            Scenario.CookwareVariation = Cookware?.Variations?.FirstOrDefault();
            Scenario.Recipe = _cookSetup.Recipe;
            Scenario.Number = _cookSetup.RecipePartEntityNumber;
        }

        /// <summary>
        /// The parameters a scenario type takes: the ones it and the scenarios it extends need.
        /// </summary>
        private static List<Type> TakenParameters(Type scenarioType)
        {
            var taken = new List<Type>();
            for (Type type = scenarioType; type != typeof(AbstractScenario); type = type.BaseType)
            {
                taken.AddRange(((AbstractScenario)Activator.CreateInstance(type)).NeededParameters);
            }

            return taken;
        }
    }
}
