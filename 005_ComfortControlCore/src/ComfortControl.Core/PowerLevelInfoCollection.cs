using System;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    /// <summary>
    /// Containerklasse für Array von Informationen pro verfügbarer LeistungsStufe
    ///  
    /// </summary>
    public partial class PowerLevelInfoCollection<TpInfo>
    where TpInfo : PowerLevelInformation
    {
        /// <summary>
        /// Interne Array von Informationsobjekten
        /// 
        /// Jede Stelle repräsentiert die Information zu einer LeistungsStufe.
        ///
        /// </summary>
        PowerLevelInformation[] arr;

        /// <summary>
        /// Mit der Bezeichnung [ <c>0</c> ... <c>n</c> ] wollen wir nach Möglichkeit die Anzahl der
        /// unterstützten Stufen verstehen (wobei <c>n = Length-1</c> entspricht).
        ///
        /// Unser Index ist zeroBased!
        /// </summary>
        public int Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Number of slots; valid levels are 0 to Length-1.
                return arr.Length;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Keeps entries below the new length, drops the rest and fills new slots with
                // null; a negative value throws.
                Array.Resize(ref arr, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PowerLevelInfoCollection(int powerLevels)
        {
            // All slots start null; a negative count throws.
            arr = new PowerLevelInformation[powerLevels];
        }


        /// <summary>
        /// [Zugriff absichern]
        /// Zugriff auf interne Liste mittels Index, protected von überlauf
        ///
        /// Der Index wird auf den gültigen Bereich des internen Arrays gebunden.
        ///
        /// </summary>
        /// <param name="i">Index in das Container</param>
        public PowerLevelInformation this[int i]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Out-of-range indices are clamped, not rejected: with 4 slots, -1 reads slot 0
                // and 10 reads slot 3. An empty collection still throws, since the clamp gives 0.
                return arr[bind(0, arr.Length - 1, i)];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // natural input index, bound liefert den zulässigen Integer zurück
                int val = bind(0, arr.Length - 1, i);

                // Writing past either end overwrites the first or last slot.
                arr[val] = value;
            }
        }

        /// <summary>
        /// Binds the index to the range [min, max].
        /// </summary>
        static int bind(int min, int max, int i)
        {
            // Expects min <= max; otherwise min is returned.
            return Math.Max(min, Math.Min(max, i));
        }
    }
}
