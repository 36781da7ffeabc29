using System.Collections.Generic;
using System.Linq;

namespace BrileRia.Storage
{
    public static class StorableKeyValueExtension
    {
        /// <summary>
        /// The stored form of key-values and settings: a flat {key: value} dictionary.
        /// </summary>
        public static Dictionary<string, string> ToDictionary<T>(this IEnumerable<T> keyValues) where T : StorableKeyValue
        {
            return keyValues.ToDictionary(keyValue => keyValue.Key, keyValue => keyValue.Value);
        }
    }
}
