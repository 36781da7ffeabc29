/*
 * A boolean setting stored under "stoveHasBoost", "False" by default, that overrides its base
 * setting's title and its enabled, minor and reduced-visibility flags.
 */
using System.Collections.Generic;
using BrileRia.I18n;
using BrileRia.Services;

namespace BrileRia.Storage.Settings
{
    public class StoveHasBoost : BooleanSettingKindDict
    {
        private readonly bool _defaultValue;
        public StoveHasBoost() : base(new KeyValuePair<string, string>("stoveHasBoost", false.ToString())) { }

        public override I18nString ValueTitle { get; }

        public override bool IsEnabled { get; }

        public override bool IsMinorSetting { get; }

        public override bool IsReducedVisible { get; }
    }
}
