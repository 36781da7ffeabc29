/*
 * Holds the altitude setting, 500 by default, stored either as a number of meters in text or as
 * the text "auto".
 */
using System.Collections.Generic;
using BrileRia.I18n;
using BrileRia.Services;

namespace BrileRia.Storage.Settings
{
    public class Altitude : SettingKindDict
    {
        private const int InitialAltitude = 500;
        private const string Automatic = "auto";
        /// <summary>
        /// Meters returns this field only while the value is "auto". Otherwise it parses the stored
        /// text, so "500" gives 500 and any other non-numeric text makes int.Parse throw.
        /// </summary>
        private int _accurateAltitude;

        private static readonly List<int> Levels;

        public Altitude() : base(new KeyValuePair<string, string>("altitude", InitialAltitude.ToString())) { }

        public override string Value { get => base.Value; set => base.Value = value; }

        public override I18nString ValueTitle { get; }

        /// <summary>
        /// The altitude in m: the chosen level, or the measured one when the value is automatic.
        /// </summary>
        public int Meters => Value == Automatic ? _accurateAltitude : int.Parse(Value);

        public override bool IsReducedVisible { get; }

        private void TryGetCurrentAltitude() { }

        private static Dictionary<string, I18nString> Altitudes { get; }

        private void LogAltitude(string value) { }
    }
}
