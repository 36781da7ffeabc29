/*
 * A numeric parameter with a fixed UnitIdentification string; the server's UnitLabel is kept
 * separately and is not compared with it.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class Temperature : DiscreteParameter
    {
        public override string UnitIdentification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "<C>";
            }
        }
    }
}
