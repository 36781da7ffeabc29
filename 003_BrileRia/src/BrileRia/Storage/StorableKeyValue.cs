/*
 * Base of the stored key-value entries: an observable key and string value whose setters go
 * through MvvmLight's Set, which raises a change only when the new value differs.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;

namespace BrileRia.Storage
{
    public class StorableKeyValue : ObservableObject
    {
        private string _value;
        private string _key;

        /// <summary>
        /// Fields are written directly, so the initial pair raises no change notification.
        /// </summary>
        public StorableKeyValue(KeyValuePair<string, string> pair)
        {
            _key = pair.Key;
            _value = pair.Value;
        }

        public virtual string Value { get => _value; set => Set(ref _value, value); }

        public virtual string Key { get => _key; set => Set(ref _key, value); }

        /// <summary>
        /// Left out of JSON because it only repeats Key and Value; setting it assigns each one in
        /// turn.
        /// </summary>
        [JsonIgnore]
        public virtual KeyValuePair<string, string> KeyValue { get => new KeyValuePair<string, string>(Key, Value); set { Key = value.Key; Value = value.Value; } }
    }
}
