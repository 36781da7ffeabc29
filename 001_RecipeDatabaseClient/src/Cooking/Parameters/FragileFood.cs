/*
 * A boolean parameter with no table of its own; BooleanParameter supplies the two labels.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class FragileFood : BooleanParameter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FragileFood()
        {

        }
    }
}
