using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    public class TestMode : StorableKeyValue
    {
        public TestMode(KeyValuePair<string, string> pair) : base(pair) { }

        public bool Enabled { get; set; }
    }
}
