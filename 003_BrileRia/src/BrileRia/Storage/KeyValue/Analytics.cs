using BrileRia.Services;

namespace BrileRia.Storage.KeyValue
{
    public class Analytics : BooleanSettingKindDict
    {
        private readonly IFirebaseAnalyticsService _firebaseAnalytics;
        private readonly IAppCenterAnalyticsService _appCenterAnalytics;

        public override string Value { get; set; }
    }
}
