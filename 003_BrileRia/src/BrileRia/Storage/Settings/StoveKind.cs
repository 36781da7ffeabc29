using System.Collections.Generic;
using ComfortControl;
using BrileRia.I18n;
using BrileRia.Services;

namespace BrileRia.Storage.Settings
{
    public class StoveKind : SettingKindDict
    {
        private const ComfortControl.StoveKind InitialStoveKind = ComfortControl.StoveKind.CTI4T74;
        private bool initial;
        private readonly bool _isFixed;

        public override string Value { get; set; }

        private static Dictionary<string, I18nString> StoveKinds { get; }

        public override bool IsEnabled { get; }
        public override bool IsMinorSetting { get; }
        public override bool IsReducedVisible { get; }
    }
}
