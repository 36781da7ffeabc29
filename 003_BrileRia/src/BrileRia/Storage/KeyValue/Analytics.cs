/*
 * A boolean setting stored under "analytics", "True" by default, that passes each new value on to
 * the Firebase and App Center analytics services obtained from the Xamarin.Forms
 * DependencyService.
 */
using System.Collections.Generic;
using BrileRia.Services;
using Xamarin.Forms;

namespace BrileRia.Storage.KeyValue
{
    public class Analytics : BooleanSettingKindDict
    {
        private readonly IFirebaseAnalyticsService _firebaseAnalytics;
        private readonly IAppCenterAnalyticsService _appCenterAnalytics;

        public Analytics() : base(new KeyValuePair<string, string>("analytics", true.ToString()))
        {
            _firebaseAnalytics = DependencyService.Get<IFirebaseAnalyticsService>();
            _appCenterAnalytics = DependencyService.Get<IAppCenterAnalyticsService>();
        }

        public override string Value
        {
            get => base.Value;
            set
            {
                base.Value = value;
                // The setting is stored first and then sent to both services. A service that
                // DependencyService did not find is null and is skipped by the null-conditional
                // call.
                _firebaseAnalytics?.SetEnabled(Boolean);
                _appCenterAnalytics?.SetEnabled(Boolean);
            }
        }
    }
}
