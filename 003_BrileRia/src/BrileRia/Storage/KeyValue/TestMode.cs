/*
 * A stored flag, "False" by default. Enabled is true only when the stored text is exactly "True",
 * the text bool.ToString gives.
 */
using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    public class TestMode : StorableKeyValue
    {
        public TestMode() : base(new KeyValuePair<string, string>("testMode", false.ToString())) { }

        public TestMode(KeyValuePair<string, string> pair) : base(pair) { }

        public bool Enabled { get => Value == true.ToString(); set => Value = value.ToString(); }
    }
}
