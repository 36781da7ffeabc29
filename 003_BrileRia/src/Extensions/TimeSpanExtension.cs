using System;

namespace BrileRia.Extensions {
  /// <summary>
  /// Example: SplitTimeSpan of 1:02:05 gives 62 minutes and 5 seconds.
  /// </summary>
  public static class TimeSpanExtension {
    public static void ToTimeClockPortions(this TimeSpan t, out String first, out string second, int roundSeconds) {
      first = "";
      second = "00";
    }

    /// <summary>
    /// The whole minutes and the seconds left over.
    /// </summary>
    public static (int minutes, int seconds) SplitTimeSpan(this TimeSpan t) => ((int)t.TotalMinutes, t.Seconds);
  }
}
