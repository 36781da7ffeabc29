/*
 * A FakeSettingKindDict entry keyed "versionInformation" with an empty stored value, which carries
 * a PlatformVersion object and its own title.
 */
using System.Collections.Generic;
using BrileRia.I18n;

namespace BrileRia.Storage.Settings
{
    public class VersionInformation : FakeSettingKindDict
    {
        private PlatformVersion _platformVersion;
        public VersionInformation() : base(new KeyValuePair<string, string>("versionInformation", string.Empty)) { }

        public override I18nString ValueTitle { get; }
        public PlatformVersion PlatformVersion { get; set; }
    }
}
