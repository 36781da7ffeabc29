/*
 * Holds the temperature unit, Celsius or Fahrenheit, stored as the Unit member's name with Celsius
 * as the default. The static using of this same class lets the file refer to the nested Unit enum
 * by its bare name.
 */
using System.Collections.Generic;
using BrileRia.I18n;
using static BrileRia.Storage.Settings.TemperatureUnit;

namespace BrileRia.Storage.Settings
{
    public class TemperatureUnit : SettingKindDict
    {
        private const Unit InitialUnit = Storage.Settings.TemperatureUnit.Unit.Celsius;

        public enum Unit
        {
            Celsius,
            Fahrenheit,
        }

        public TemperatureUnit() : base(new KeyValuePair<string, string>("temperatureUnit", InitialUnit.ToString())) { }

        public string UnitSign { get; }

        public override string Value { get => base.Value; set => base.Value = value; }

        public override bool IsReducedVisible { get; }

        private static Dictionary<string, I18nString> Temperatures { get; }
    }
}
