namespace BrileRia.I18n {
  using System.Collections.Generic;

  public class I18nTimeString {
    /// <summary>
    /// Each value is the minute count its fraction stands for, for example Half is 30.
    /// </summary>
    private enum MinutesFraction {
      Quarter = 15,
      Third = 20,
      Half = 30
    }

    // hour strings are already in cardinal format. In this case minutes should be shown
    private const int MininmalMinutesForHours = 90;

    private readonly int Minutes;
    private readonly bool Caps;
    private readonly bool AllowThirds;
    private readonly Dictionary<MinutesFraction, List<string>> FractionSymbols;

    public I18nTimeString(int minutes, bool caps = true, bool allowThirds = false) {
    }
  }
}
