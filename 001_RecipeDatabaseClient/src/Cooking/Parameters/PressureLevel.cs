/*
 * Parses a value label into a PressureLevelRing, and offers a static table that gives an integer
 * for each ring.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class PressureLevel : ValueListParameter<PressureLevelRing>
    {
        /// <summary>
        /// Shared by all instances. NoPressure has no entry, so reading it with the indexer throws
        /// KeyNotFoundException, and the numbers rise from PreCook to High.
        /// </summary>
        public static readonly Dictionary<PressureLevelRing, int> TemperatureAtRing = new Dictionary
            <PressureLevelRing, int>
        {
            {PressureLevelRing.PreCook, 85},
            {PressureLevelRing.Low, 95},
            {PressureLevelRing.Mid, 115},
            {PressureLevelRing.High, 125}
        };

        private readonly Dictionary<string, PressureLevelRing> _pressureLevels;

        protected override Dictionary<string, PressureLevelRing> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pressureLevels;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PressureLevel()
        {
            // Label order doesn't follow ring order, so a ring can't be worked out from the
            // position of its label.
            _pressureLevels = new Dictionary<string, PressureLevelRing>
            {
                {"<0>", PressureLevelRing.High},
                {"<1>", PressureLevelRing.Mid},
                {"<2>", PressureLevelRing.NoPressure},
                {"<3>", PressureLevelRing.PreCook},
                {"<4>", PressureLevelRing.Low}
            };
        }
    }
}
