using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    /// <summary>
    /// The filling amount of the pot as the user picked it from the discrete steps offered, in percent.
    /// </summary>
    public class DiscreteFillingAmount : DiscreteParameter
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
