/*
 * A boolean parameter, parsed through the table that its BooleanParameter constructor builds
 * before any parsing happens.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class HotStart : BooleanParameter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HotStart()
        {

        }
    }
}
