/*
 * Stores the analytics user id, a new random GUID unless a pair is given, and passes it to
 * Firebase once on construction and again on every later change.
 */
using System;
using System.Collections.Generic;
using BrileRia.Services;
using Xamarin.Forms;

namespace BrileRia.Storage.KeyValue
{
    public class AnalyticsUserId : StorableKeyValue
    {
        private readonly IFirebaseAnalyticsService _firebaseAnalytics;

        public AnalyticsUserId() : this(new KeyValuePair<string, string>("analyticsUserId", Guid.NewGuid().ToString())) { }

        public AnalyticsUserId(KeyValuePair<string, string> pair) : base(pair)
        {
            _firebaseAnalytics = DependencyService.Get<IFirebaseAnalyticsService>();
            // The base constructor writes the value without going through the setter, so Firebase
            // has to be told here.
            _firebaseAnalytics?.SetUserId(pair.Value);
        }

        public override string Value
        {
            get => base.Value;
            set
            {
                base.Value = value;
                _firebaseAnalytics?.SetUserId(value);
            }
        }
    }
}
