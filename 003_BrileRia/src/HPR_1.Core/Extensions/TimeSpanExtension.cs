using System;

namespace BrileRia.Extensions {
  public static class TimeSpanExtension {
    public static void ToTimeClockPortions(this TimeSpan t, out String first, out string second, int roundSeconds) {
      first = "";
      second = "00";
    }
  }
}
