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

        /// <summary>
        /// Logs what the user did on a screen or with a content (a recipe): its type, id and parameters.
        /// </summary>
        void LogActivityEvent(string contentType, string id, Dictionary<string, string> parameters);

        void TrackPageView(string pageKey);

        void TrackNavigateTo(string pageKey);

        void TrackNavigateBackTo(string pageKey);
    }
}
