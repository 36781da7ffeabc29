using System.Collections.Generic;
using BrileRia.Core.Cooktop;
using BrileRia.Core.Cooktop.JalsaRa;
using BrileRia.I18n;
using BrileRia.Services;

namespace BrileRia.Storage.Settings
{
    public class Stove : SettingKindDict
    {
        public readonly byte PercentageLevels;
        private BaseCooktop _cooktop;
        private readonly CTI4T64 _CTI4T64;
        private readonly CTI4T74 _CTI4T74;
        private readonly CTI4T84 _CTI4T84;
        private readonly CTI6T95 _CTI6T95;
        private DynamicCooktop _dynamicCooktop;

        public Stove() : base(new KeyValuePair<string, string>("stove", Kind.Manual.ToString())) { }

        public int PowerLevels { get; }

        public bool HasBoost { get; }

        public override bool IsReducedVisible { get; }

        public enum Kind { Manual, CTI4T64, CTI4T74, CTI4T84, CTI6T95, IH, Gas, VitroKeramic, Induction, Timer, AI, Cookware }

        private static Dictionary<string, I18nString> StoveKinds { get; }

        public static Dictionary<Kind, string> StoveModelNumber { get; }

        public override string Value { get => base.Value; set => base.Value = value; }

        private void LogStoveConnected(string modelNumber) { }
    }
}
