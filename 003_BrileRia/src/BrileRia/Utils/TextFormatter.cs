/*
 * Formats durations into short number and unit strings for display, and NiceTime takes its unit
 * words from the I18n lookup, which has built-in fallbacks.
 */
namespace BrileRia.Utils
{
    using BrileRia.I18n;

    public static class TextFormatter
    {
        public static void NiceTime(int? seconds, out string number, out string unit)
        {
            // Integer division: 45 gives 0 and shows "45" sec, while 125 gives 2 min. A null input
            // compares false, so it lands in the minute branch with an empty number.
            if ((seconds / 60) <= 0)
            {
                number = string.IsNullOrEmpty(seconds.ToString()) ? string.Empty : seconds.ToString();
                unit = I18nString.GetInstance().Get("seconds", "sec");
                return;
            }

            number = string.IsNullOrEmpty((seconds / 60).ToString()) ? string.Empty : (seconds / 60).ToString();
            unit = I18nString.GetInstance().Get("minute", "min");
        }

        /// <summary>
        /// Picks the largest unit that fits, so 1 day 5 h gives "1d" and " 5h". The second part
        /// keeps its leading space for concatenation.
        /// </summary>
        public static void ShortTime(System.TimeSpan t, out string first, out string second, int roundSeconds)
        {
            if (t.TotalDays >= 1.0d)
            { // more than 1 day:
                first = $"{((int)t.TotalDays).ToString()}d";

                second /* remaining day time */ = t.Hours > 0 ? $" {t.Hours.ToString()}h" : string.Empty;
            }
            else if (t.TotalHours >= 1.0d)
            { // more than 1 hour:
                first = $"{((int)t.TotalHours).ToString()}h";

                second /* remaining hour time */ = t.Minutes > 0 ? $" {t.Minutes.ToString()}min" : string.Empty;
            }
            else if (t.TotalMinutes >= 1.0d)
            { // One minute and at least one non-zero second:
                second = string.Empty;
                first = $"{((int)t.TotalMinutes).ToString()}min";
                // With roundSeconds 3, 2 min 5 s shows "2min 5s" while 2 min 58 s shows only
                // "2min".
                if ((t.Seconds > roundSeconds) && (t.Seconds < 60 - roundSeconds))
                {
                    first += $" {t.Seconds.ToString()}s";
                }
            }
            else
            {
                first = $"{((int)t.TotalSeconds).ToString()}s"; /* assuming not negative. */
                second = string.Empty;
            }
        }
    }
}
