namespace BrileRia.Utils
{
    using System.Collections.Generic;

    /// <summary>
    /// A dictionary of values and their texts, as the settings pages show them.
    /// </summary>
    public class EnhancedObservableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public EnhancedObservableDictionary()
        {
        }

        public EnhancedObservableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
        {
        }
    }
}
