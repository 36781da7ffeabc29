/*
 * Cookware without its own scenario list, so it gives no scenario preference.
 */
using System.Runtime.CompilerServices;

namespace RecipeDatabaseClient.Cooking.Cookware
{
    public class DuromaticFryingPan : AbstractCookware
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DuromaticFryingPan()
        {

        }
    }
}
