/*
 * A boolean setting stored under "welcomePages", "False" by default, whose Visited property reads
 * and writes the base Boolean directly.
 */
using System.Collections.Generic;
using BrileRia.I18n;

namespace BrileRia.Storage.Settings
{
    public class WelcomePages : BooleanSettingKindDict
    {
        public WelcomePages() : base(new KeyValuePair<string, string>("welcomePages", false.ToString())) { }

        public override I18nString ValueTitle { get; }

        public bool Visited { get => Boolean; set => Boolean = value; }
    }
}
