using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;

namespace BrileRia.Storage
{
    public class StorableKeyValue : ObservableObject
    {
        private string _value;
        private string _key;

        public StorableKeyValue(KeyValuePair<string, string> pair) { }

        public virtual string Value { get; set; }

        public virtual string Key { get; set; }

        [JsonIgnore]
        public virtual KeyValuePair<string, string> KeyValue { get; set; }
    }
}
