using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Quanotia.Contracts
{
    /// <summary>
    /// Helpers for the settings dictionaries and value objects of the contracts.
    /// </summary>
    public static class ContractExtensions
    {
        /// <summary>
        /// Returns the dictionary stored under key, first putting a new empty one there when the key
        /// is missing or holds something else. For example patch.EnsureSubtree("v2").EnsureSubtree("inverter")
        /// builds {"v2":{"inverter":{}}} on an empty patch.
        /// </summary>
        public static Dictionary<string, object> EnsureSubtree(this Dictionary<string, object> tree, string key)
        {
            if (!(tree.TryGetValue(key, out var value) && value is Dictionary<string, object> subtree))
            {
                subtree = new Dictionary<string, object>();
                tree[key] = subtree;
            }

            return subtree;
        }

        /// <summary>
        /// Returns the value stored under key when it is a T; otherwise stores defaultValue under key
        /// and returns it, so what the caller then writes into it ends up in the tree.
        /// </summary>
        public static T ValOrDefault<T>(this Dictionary<string, object> tree, string key, T defaultValue)
        {
            if (tree.TryGetValue(key, out var value) && value is T existing)
            {
                return existing;
            }

            tree[key] = defaultValue;
            return defaultValue;
        }

        /// <summary>
        /// The value under key as invariant text, or null when the dictionary or the key is missing.
        /// </summary>
        public static string TryGetStringValue(this Dictionary<string, object> settings, string key)
            => settings != null && settings.TryGetValue(key, out var value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;

        /// <inheritdoc cref="TryGetStringValue(Dictionary{string, object}, string)"/>
        public static string TryGetStringValue(this ReadOnlyDictionary<string, object> settings, string key)
            => settings != null && settings.TryGetValue(key, out var value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;

        /// <summary>
        /// Combines the items' hashes in order, so sequences equal by SequenceEqual hash alike. A
        /// null sequence hashes as 0.
        /// </summary>
        public static int GetSequenceHashCode<T>(this IEnumerable<T> sequence)
        {
            if (sequence == null)
            {
                return 0;
            }

            var hash = new HashCode();
            foreach (var item in sequence)
            {
                hash.Add(item);
            }

            return hash.ToHashCode();
        }

        /// <summary>
        /// Applies map to the value, so a conversion can end a null-conditional chain:
        /// reading?.Map(x => (int)(x * 100)).
        /// </summary>
        public static TResult Map<T, TResult>(this T value, Func<T, TResult> map) => map(value);
    }
}
