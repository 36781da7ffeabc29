/*
 * A boolean parameter whose base constructor fills the label table before the builder sets
 * RawParameter.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class Sieve : BooleanParameter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sieve()
        {

        }
    }
}
