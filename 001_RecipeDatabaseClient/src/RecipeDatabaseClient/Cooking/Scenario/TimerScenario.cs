/*
 * A scenario for a plain cook time alone, and the base that DuromaticScenario extends to add
 * pressure parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Scenario
{
    public class TimerScenario : AbstractScenario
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

        public CookTime CookTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This excludes the soft and boil subtypes, which is CookTime would otherwise
                // match.
                return Parameters
                    .FirstOrDefault(
                        parameter =>
                            parameter is CookTime && !(parameter is CookTimeBoil || parameter is CookTimeSoft)) as CookTime;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimerScenario()
        {
            // Types are matched exactly, so a CookTimeSoft isn't taken and excludes this scenario.
            // With only a CookTime, it ties CookControllerScenario at 1 and wins on list length, 1
            // against 17.
            _neededParameters = new List<Type>
            {
                typeof(CookTime)
            };
        }
    }
}
