// Stand-in for the iOS app's FirebaseAnalyticsService (Firebase Analytics): keeps the events, page views and the
// user's settings in memory instead of sending them, so the start and the tests can read what was logged.
using System.Collections.Concurrent;
using System.Collections.Generic;
using BrileRia.Services;

namespace BrileRia.Platform.Services
{
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {
        /// <summary>
        /// The events logged, in order: their name (or content type) and parameters.
        /// </summary>
        public ConcurrentQueue<KeyValuePair<string, IDictionary<string, string>>> Events { get; } =
            new ConcurrentQueue<KeyValuePair<string, IDictionary<string, string>>>();

        public bool Enabled { get; private set; } = true;

        public string UserId { get; private set; }

        public ConcurrentDictionary<string, string> UserProperties { get; } = new ConcurrentDictionary<string, string>();

        public void SetUserId(string id) => UserId = id;

        public void SetEnabled(bool enabled) => Enabled = enabled;

        public void SetUserProperty(string key, string value) => UserProperties[key] = value;

        public void LogEvent(string eventId, Dictionary<object, object> parameters)
        {
            var values = new Dictionary<string, string>();
            foreach (var pair in parameters ?? new Dictionary<object, object>())
                values[pair.Key.ToString()] = pair.Value?.ToString();
            Log(eventId, values);
        }

        public void LogActivityEvent(string contentType, string id, Dictionary<string, string> parameters)
        {
            Log(contentType, new Dictionary<string, string>(parameters) { ["id"] = id });
        }

        public void TrackPageView(string pageKey) => Log("page_view", new Dictionary<string, string> { ["page"] = pageKey });

        public void TrackNavigateTo(string pageKey) => Log("navigate_to", new Dictionary<string, string> { ["page"] = pageKey });

        public void TrackNavigateBackTo(string pageKey) => Log("navigate_back_to", new Dictionary<string, string> { ["page"] = pageKey });

        private void Log(string name, IDictionary<string, string> parameters)
        {
            if (Enabled)
                Events.Enqueue(new KeyValuePair<string, IDictionary<string, string>>(name, parameters));
        }
    }
}
