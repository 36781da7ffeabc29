using System;
using System.Globalization;

namespace BrileRia.Helpers
{
    public static class Utility
    {
        /// <summary>
        /// The current local time in the given format.
        /// </summary>
        public static string GetFormattedCurrentTime(string format)
        {
            return DateTime.Now.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
