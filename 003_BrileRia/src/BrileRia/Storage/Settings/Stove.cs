/*
 * A stove setting holding the name of a Kind member, Manual by default, from which Cooktop picks
 * the cooktop to use. The four fixed models are created once in the constructor and reused. Any
 * other kind gets a dynamic cooktop whose zone and level counts are read from the repository's
 * StoveZones and StoveLevels settings.
 */
using System;
using System.Collections.Generic;
using BrileRia.Core.Cooktop;
using BrileRia.Core.Cooktop.JalsaRa;
using BrileRia.I18n;
using BrileRia.Services;
using Newtonsoft.Json;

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

        public Stove() : base(new KeyValuePair<string, string>("stove", Kind.Manual.ToString()))
        {
            _CTI4T64 = new CTI4T64();
            _CTI4T74 = new CTI4T74();
            _CTI4T84 = new CTI4T84();
            _CTI6T95 = new CTI6T95();
        }

        /// <summary>
        /// The cooktop of the stove set: the hob model's; for another stove one of as many zones as the StoveZones
        /// setting holds (the control areas a paired hob reports, or the user's choice), each of StoveLevels levels.
        /// </summary>
        [JsonIgnore]
        public BaseCooktop Cooktop
        {
            get
            {
                // When the value does not parse, kind stays at its default, Manual, and falls
                // through to the dynamic cooktop.
                Enum.TryParse(Value, out Kind kind);
                switch (kind)
                {
                    case Kind.CTI4T64:
                        _cooktop = _CTI4T64;
                        break;
                    case Kind.CTI4T74:
                        _cooktop = _CTI4T74;
                        break;
                    case Kind.CTI4T84:
                        _cooktop = _CTI4T84;
                        break;
                    case Kind.CTI6T95:
                        _cooktop = _CTI6T95;
                        break;
                    default:
                        // int.Parse throws if the StoveZones value is not an integer.
                        var zones = int.Parse(Repository.Instance.StoveZones.Value);
                        // The dynamic cooktop is rebuilt only when the zone count differs, for
                        // example after a change from 4 to 6 zones; otherwise the same instance is
                        // kept.
                        if (_dynamicCooktop == null || _dynamicCooktop.Zones.Count != zones)
                        {
                            _dynamicCooktop = new DynamicCooktop(zones);
                        }
                        // Levels are set on every zone on each read, so a changed StoveLevels
                        // value, 10 by default, takes effect without a rebuild.
                        foreach (var zone in _dynamicCooktop.Zones)
                        {
                            zone.Levels = int.Parse(Repository.Instance.StoveLevels.Value);
                        }
                        _cooktop = _dynamicCooktop;
                        break;
                }
                return _cooktop;
            }
        }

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
