/*
 * Passes the app's analytics calls to the Firebase Analytics iOS binding, converting .NET
 * parameter dictionaries into an NSDictionary of NSString keys and values.
 */
using Firebase.Analytics;
using Foundation;
using System;
using System.Collections.Generic;
using BrileRia.Services;

namespace BrileRia.iOS.Services
{
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {

        public void SetUserId(string id)
        {
            Analytics.SetUserId(id);
        }

        public void LogEvent(string eventId, Dictionary<object, object> parameters)
        {
            // A null or empty dictionary logs the event with no parameters.
            if (parameters != null && parameters.Count > 0)
            {
                var keys = new List<NSString>();
                var values = new List<NSString>();
                foreach (var parameter in parameters)
                {
                    // Keys and values become strings through ToString, so numbers reach Firebase
                    // as text and a null value throws.
                    var key = new NSString(parameter.Key.ToString());
                    var val = new NSString(parameter.Value.ToString());
                    keys.Add(key);
                    values.Add(val);
                }

                // Values and keys go in as parallel arrays of equal length; the using disposes the
                // native dictionary after logging.
                using (var dict = NSDictionary<NSString, NSObject>.FromObjectsAndKeys(values.ToArray(), keys.ToArray(), keys.Count))
                {
                    Analytics.LogEvent(eventId, dict);
                }
            }
            else
            {
                Analytics.LogEvent(eventId, null);
            }
        }

        public void SetEnabled(bool enabled)
        {
            Analytics.SetAnalyticsCollectionEnabled(enabled);
        }

        public void SetUserProperty(string key, string value)
        {
            // The binding takes the value first and the property name second.
            Analytics.SetUserProperty(value, key);
        }
    }
}
