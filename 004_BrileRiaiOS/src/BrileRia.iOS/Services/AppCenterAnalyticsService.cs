/*
 * Logs events and switches analytics on or off through the App Center SDK, with both calls
 * returning at once while async loops wait on the SDK's enabled state.
 */
using Microsoft.AppCenter.Analytics;
using BrileRia.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrileRia.iOS.Services
{
    using Analytics = Microsoft.AppCenter.Analytics.Analytics;

    public class AppCenterAnalyticsService : IAppCenterAnalyticsService
    {
        public async void LogEvent(string eventId, Dictionary<string, string> parameters)
        {
            // This checks every three seconds, so while analytics stays disabled the event is held
            // and never tracked.
            while (await Analytics.IsEnabledAsync() == false)
            {
                await Task.Delay(3000);
            }

            Analytics.TrackEvent(eventId, parameters);
        }

        public async void SetEnabled(bool enabled)
        {
            // Reapplies the setting until the SDK reports it.
            while (await Analytics.IsEnabledAsync() != enabled)
            {
                await Analytics.SetEnabledAsync(enabled);
            }
        }
    }
}
