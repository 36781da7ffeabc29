/*
 * A scenario that takes and needs only CookTimeSoft, so any other parsed parameter in the setup
 * excludes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Scenario
{
    public class SoftCookingScenario : AbstractScenario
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

        public CookTimeSoft CookTimeSoft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Parameters.FirstOrDefault(parameter => parameter is CookTimeSoft) as CookTimeSoft;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SoftCookingScenario()
        {
            // Against CookControllerScenario with just a soft cook time, both score 1, and this
            // scenario wins the tie by needing 1 type rather than 17. Adding a plain CookTime
            // drops it.
            _neededParameters = new List<Type>
            {
                typeof(CookTimeSoft)
            };
        }
    }
}
