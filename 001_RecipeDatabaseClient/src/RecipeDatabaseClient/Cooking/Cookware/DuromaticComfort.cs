/*
 * Cookware that suits the soft cooking scenario and the cook controller soft scenario.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Scenario;

namespace RecipeDatabaseClient.Cooking.Cookware
{
    public class DuromaticComfort : AbstractCookware
    {
        /// <summary>
        /// This is also the key CookwareBuilder uses to pick this type, so changing it changes
        /// which cookware maps here.
        /// </summary>
        public const string CookwareIdentification = "duromatic_comfort";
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
        public DuromaticComfort()
        {
            // CookScenarioBuilder consults this list only as the last tiebreak when it ranks
            // scenarios.
            _supportedScenarios = new List<Type>
            {
                typeof(SoftCookingScenario),
                typeof(CookControllerSoftScenario)
            };
        }
    }
}
