/*
 * Holds the number of stove zones as text, 4 by default. Stove parses it to size its dynamic
 * cooktop and rebuilds that cooktop when the number changes, so the value has to be an integer
 * string.
 */
using System.Collections.Generic;
using ComfortControl;
using BrileRia.I18n;

namespace BrileRia.Storage.Settings
{
    public class StoveZones : SettingKindDict
    {
        private const int InitialZone = 4;

        private static readonly List<int> Zones;

        public StoveZones() : base(new KeyValuePair<string, string>("stoveZones", InitialZone.ToString())) { }

        public override string Value { get => base.Value; set => base.Value = value; }

        public override bool IsEnabled { get; }

        public override bool IsMinorSetting { get; }

        public override bool IsReducedVisible { get; }

        private static Dictionary<string, I18nString> ZonesDict { get; }
    }
}
