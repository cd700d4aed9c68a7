using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// A dictionary that compares by content, so records holding one compare by value: equal when
    /// both hold the same keys with equal values, whatever the order they were added in.
    /// </summary>
    public class ComparableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IEquatable<ComparableDictionary<TKey, TValue>>
    {
        public override bool Equals(object obj) => Equals(obj as ComparableDictionary<TKey, TValue>);

        public bool Equals(ComparableDictionary<TKey, TValue> other)
        {
            if (other == null || Count != other.Count)
            {
                return false;
            }

            foreach (var pair in this)
            {
                if (!other.TryGetValue(pair.Key, out var otherValue) || !EqualityComparer<TValue>.Default.Equals(pair.Value, otherValue))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Order-independent, so equal dictionaries hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 0;
            foreach (var pair in this)
            {
                hashCode ^= HashCode.Combine(pair.Key, pair.Value);
            }

            return hashCode;
        }
    }
}
