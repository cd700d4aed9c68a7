using System.Collections.Generic;

namespace Quanotia.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Returns a new dictionary holding the entries, plus each default whose key they lack;
        /// neither dictionary is changed.
        /// </summary>
        public static IDictionary<string, object> With(this IDictionary<string, object> properties,
            IDictionary<string, object> defaults)
        {
            var merged = new Dictionary<string, object>(properties);
            foreach (var entry in defaults)
            {
                merged.TryAdd(entry.Key, entry.Value);
            }

            return merged;
        }
    }
}
