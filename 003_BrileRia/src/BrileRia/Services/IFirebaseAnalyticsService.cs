using System.Collections.Generic;

namespace BrileRia.Services
{
    /// <summary>
    /// Firebase analytics of the platform; the iOS app hands in its implementation through the DependencyService.
    /// </summary>
    public interface IFirebaseAnalyticsService
    {
        void SetUserId(string id);

        void LogEvent(string eventId, Dictionary<object, object> parameters);

        void SetEnabled(bool enabled);

        void SetUserProperty(string key, string value);
    }
}
