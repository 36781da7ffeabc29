/*
 * A boolean parameter that reads its value label through the true/false table that
 * BooleanParameter builds.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class ExpandingFood : BooleanParameter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpandingFood()
        {

        }
    }
}
