using System.Collections.Generic;
using BrileRia.Services;

namespace BrileRia.Storage.KeyValue
{
    public class AnalyticsUserId : StorableKeyValue
    {
        private readonly IFirebaseAnalyticsService _firebaseAnalytics;

        public AnalyticsUserId(KeyValuePair<string, string> pair) : base(pair) { }

        public override string Value { get; set; }
    }
}
