/*
 * A numeric parameter with no unit override, so its UnitIdentification stays null.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class MaxHeatPower : DiscreteParameter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MaxHeatPower()
        {

        }
    }
}
