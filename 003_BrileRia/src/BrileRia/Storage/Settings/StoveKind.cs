/*
 * Holds the name of a ComfortControl.StoveKind member under "stoveKind", Induction by default. The
 * enum is written with its full name because this class shares the name StoveKind, so inside it a
 * bare StoveKind means the class.
 */
using System.Collections.Generic;
using ComfortControl;
using BrileRia.I18n;
using BrileRia.Services;

namespace BrileRia.Storage.Settings
{
    public class StoveKind : SettingKindDict
    {
        private const ComfortControl.StoveKind InitialStoveKind = ComfortControl.StoveKind.Induction;
        private bool initial;
        private readonly bool _isFixed;

        public StoveKind() : base(new KeyValuePair<string, string>("stoveKind", InitialStoveKind.ToString())) { }

        public override string Value { get => base.Value; set => base.Value = value; }

        private static Dictionary<string, I18nString> StoveKinds { get; }

        public override bool IsEnabled { get; }
        public override bool IsMinorSetting { get; }
        public override bool IsReducedVisible { get; }
    }
}
