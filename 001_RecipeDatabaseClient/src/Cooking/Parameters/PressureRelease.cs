/*
 * Parses a value label into a PressureReleaseKind; ParameterBuilder creates it for two different
 * identifications.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class PressureRelease : ValueListParameter<PressureReleaseKind>
    {
        private readonly Dictionary<string, PressureReleaseKind> _pressureReleases;

        protected override Dictionary<string, PressureReleaseKind> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pressureReleases;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PressureRelease()
        {
            // Both identifications share this table. Fast, Natural and Slow each have one label,
            // and an unknown or null label leaves Value at the enum default.
            _pressureReleases = new Dictionary<string, PressureReleaseKind>
            {
                {"<0>", PressureReleaseKind.Fast},
                {"<1>", PressureReleaseKind.Natural},
                {"<2>", PressureReleaseKind.Slow}
            };
        }
    }
}
