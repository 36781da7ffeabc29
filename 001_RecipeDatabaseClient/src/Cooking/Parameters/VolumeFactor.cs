/*
 * A numeric parameter that keeps only the quantity and unit label; UnitIdentification is not
 * overridden and stays null.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class VolumeFactor : DiscreteParameter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VolumeFactor()
        {

        }
    }
}
