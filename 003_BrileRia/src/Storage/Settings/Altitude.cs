using System.Collections.Generic;
using BrileRia.I18n;
using BrileRia.Services;

namespace BrileRia.Storage.Settings
{
    public class Altitude : SettingKindDict
    {
        private const int InitialAltitude = 500;
        private const string Automatic = "auto";
        private int _accurateAltitude;

        private static readonly List<int> Levels;

        public override string Value { get; set; }

        public override I18nString ValueTitle { get; }

        public override bool IsReducedVisible { get; }

        private void TryGetCurrentAltitude() { }

        private static Dictionary<string, I18nString> Altitudes { get; }

        private void LogAltitude(string value) { }
    }
}
