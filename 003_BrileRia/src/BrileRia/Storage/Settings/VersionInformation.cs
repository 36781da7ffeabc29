using BrileRia.I18n;

namespace BrileRia.Storage.Settings
{
    public class VersionInformation : FakeSettingKindDict
    {
        private PlatformVersion _platformVersion;
        public override I18nString ValueTitle { get; }
        public PlatformVersion PlatformVersion { get; set; }
    }
}
