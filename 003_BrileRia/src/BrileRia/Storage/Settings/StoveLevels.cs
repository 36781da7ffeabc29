/*
 * Holds how many levels each stove zone has, as text, 10 by default. Stove parses it and applies
 * it to every zone of its dynamic cooktop.
 */
using System.Collections.Generic;
using BrileRia.I18n;

namespace BrileRia.Storage.Settings
{
    public class StoveLevels : SettingKindDict
    {
        private const int InitialLevel = 10;

        private static readonly List<int> Levels;

        public StoveLevels() : base(new KeyValuePair<string, string>("stoveLevels", InitialLevel.ToString())) { }

        public override bool IsEnabled { get; }

        public override bool IsMinorSetting { get; }

        private static Dictionary<string, I18nString> LevelsDict { get; }

        public override bool IsReducedVisible { get; }
    }
}
