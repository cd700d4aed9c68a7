/*
 * Two small LINQ helpers: a membership test against a list of values, and splitting a sequence
 * into fixed-size chunks.
 */
using System.Collections.Generic;

namespace Quanotia.Utils
{
    public static class LinqEx
    {
        public static bool In<T>(this T value, params T[] values)
        {
            if (values == null)
            {
                return false;
            }

            foreach (var v in values)
            {
                // Uses object.Equals, so two nulls match and value types compare by their Equals
                // override.
                if (Equals(value, v))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Evaluated lazily, and each group is a new list. Five items in groups of 2 yield [2, 2,
        /// 1]. A count of zero or less never fills, so everything arrives as one final group.
        /// </summary>
        public static IEnumerable<List<T>> MakeGroupsOf<T>(this IEnumerable<T> source, int count)
        {
            var grouping = new List<T>();
            foreach (var item in source)
            {
                grouping.Add(item);
                if (grouping.Count == count)
                {
                    yield return grouping;
                    grouping = new List<T>();
                }
            }
            if (grouping.Count != 0)
            {
                yield return grouping;
            }
        }
    }
}
