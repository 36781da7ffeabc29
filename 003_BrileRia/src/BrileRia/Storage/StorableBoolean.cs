/*
 * Reads a stored value as a flag: only the exact text "True" counts as enabled.
 */
using System.Collections.Generic;

namespace BrileRia.Storage
{
    public class StorableBoolean : StorableKeyValue
    {
        public StorableBoolean(KeyValuePair<string, string> pair) : base(pair) { }

        public virtual bool Enabled { get => Value == true.ToString(); set => Value = value.ToString(); }
    }
}
