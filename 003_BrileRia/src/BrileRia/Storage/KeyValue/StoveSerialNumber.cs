using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    /// <summary>
    /// Serial number of the stove connected last; empty while none was connected.
    /// </summary>
    public class StoveSerialNumber : StorableKeyValue
    {
        public StoveSerialNumber() : base(new KeyValuePair<string, string>("stoveSerialNumber", string.Empty)) { }
    }
}
