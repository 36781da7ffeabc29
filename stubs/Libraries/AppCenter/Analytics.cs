// Stand-in for App Center's Microsoft.AppCenter.Analytics (no registry serves it for this platform): the members
// BrileRia calls. It keeps the events tracked while it is enabled, in the order they came, for whoever reads them.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        private static readonly object Lock = new object();
        private static readonly List<KeyValuePair<string, IDictionary<string, string>>> TrackedEvents =
            new List<KeyValuePair<string, IDictionary<string, string>>>();
        private static bool _enabled = true;

        /// <summary>
        /// The events tracked so far: their names and properties.
        /// </summary>
        public static IReadOnlyList<KeyValuePair<string, IDictionary<string, string>>> Events
        {
            get
            {
                lock (Lock)
                    return TrackedEvents.ToArray();
            }
        }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (Lock)
            {
                if (_enabled)
                    TrackedEvents.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties));
            }
        }

        public static Task<bool> IsEnabledAsync()
        {
            lock (Lock)
                return Task.FromResult(_enabled);
        }

        public static Task SetEnabledAsync(bool enabled)
        {
            lock (Lock)
                _enabled = enabled;
            return Task.CompletedTask;
        }
    }
}
