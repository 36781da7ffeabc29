/*
 * A numeric parameter whose UnitIdentification is a fixed string, not the unit label the server
 * sent with the quantity.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class FillingAmount : DiscreteParameter
    {
        public override string UnitIdentification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "<%>";
            }
        }
    }
}
