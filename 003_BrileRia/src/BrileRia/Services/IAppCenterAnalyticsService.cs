using System.Collections.Generic;

namespace BrileRia.Services
{
    /// <summary>
    /// AppCenter analytics of the platform; the iOS app hands in its implementation through the DependencyService.
    /// </summary>
    public interface IAppCenterAnalyticsService
    {
        void LogEvent(string eventId, Dictionary<string, string> parameters);

        void SetEnabled(bool enabled);
    }
}
