using BrileRia.I18n;

namespace BrileRia.Storage.Settings
{
    public class WelcomePages : BooleanSettingKindDict
    {
        public override I18nString ValueTitle { get; }

        public bool Visited { get; set; }
    }
}
