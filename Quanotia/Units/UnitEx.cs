/*
 * Generic helpers that work on any IUnit through its Value and Symbol: prefix-aware formatting,
 * negation and absolute value, sums and averages over sequences, min and max, clamping, and
 * tolerance comparison. Helpers that produce a new unit create a fresh T and assign Value through
 * the IUnit setter. Nullable overloads skip missing entries rather than counting them as zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Units
{
	public static class UnitEx
	{
        /// <summary>
        /// These decimal multipliers set the thresholds and divisors that ToString uses to choose a
        /// prefix.
        /// </summary>
        public const decimal Tera = 1000000000000m;
        public const decimal Giga = 1000000000m;
        public const decimal Mega = 1000000m;
        public const decimal Kilo = 1000m;
        public const decimal Hecto = 100m;
        public const decimal Deca = 10m;
        public const decimal Unit = 1m;
        public const decimal Deci = 0.1m;
        public const decimal Centi = 0.01m;
        public const decimal Milli = 0.001m;

        public static bool IsNullOrZero<T>(this T? value) where T : struct, IUnit 
        {
            // A missing value counts as zero, so an optional reading can be tested in a single
            // call.
            if (!value.HasValue) return true;

            return value.Value.Value == 0m;
        }

	    public static string ToString(IUnit value, int decimals = 2)
	    {
	        var symbol = value.Symbol;
	        var d = value.Value;
	        // Thresholds are checked from largest to smallest, so the first one at or below |d|
	        // picks the prefix: -1234567 becomes -1.23 MC. Values below 1000 print unrounded, at
	        // their own scale and without a prefix.
	        if (Math.Abs(d) >= Tera)
	        {
	            return $"{Math.Round(d / Tera, decimals)} T{symbol}";
	        }
	        if (Math.Abs(d) >= Giga)
	        {
	            return $"{Math.Round(d / Giga, decimals)} G{symbol}";
	        }
	        if (Math.Abs(d) >= Mega)
	        {
	            return $"{Math.Round(d / Mega, decimals)} M{symbol}";
	        }
	        if (Math.Abs(d) >= Kilo)
	        {
	            return $"{Math.Round(d / Kilo, decimals)} k{symbol}";
	        }
	        return $"{d} {symbol}";
	    }

        public static T AdditiveInverse<T>(this T value) where T : IUnit, new()
        {
            // new T() starts at zero, and the negated Value is assigned through the IUnit setter.
            var newVal = new T();
            newVal.Value = -value.Value;
            return newVal;
        }

        public static T Abs<T>(this T value) where T : IUnit, new()
        {
            // Only negative values are flipped; zero and positive values are returned unchanged.
            if (value.Value < 0)
            {
                return value.AdditiveInverse();
            }
            return value;
        }

        public static T? Average<TSource, T>(this IEnumerable<TSource> values, Func<TSource, T?> getter) where T : struct, IUnit
        {
            return values.Select(x => getter(x)).Average();
        }

        public static T Average<TSource, T>(this IEnumerable<TSource> values, Func<TSource, T> getter) where T : struct, IUnit
        {
            return values.Select(x => getter(x)).Average();
        }

        public static T Average<TSource, T>(this IEnumerable<TSource> values, Func<TSource, T> getter, T fallbackValue) where T : struct, IUnit
        {
            return values.Select(x => getter(x)).Average(fallbackValue);
        }

        public static T Average<T>(this IEnumerable<T> values) where T : struct, IUnit
        {
            var avg = new T();
            // Enumerable.Average throws InvalidOperationException on an empty sequence; the
            // fallback overload avoids that.
            avg.Value = values.Average(x => x.Value);
            return avg;
        }

        public static T? Average<T>(this IEnumerable<T?> values) where T : struct, IUnit
        {
            // Enumerable.Average skips nulls, so {2, null, 4} averages to 3; an empty or all-null
            // sequence gives null.
            var avg = values.Average(x => x == null ? (decimal?)null : x.Value.Value);
            if (!avg.HasValue) return null;
            return new T { Value = avg.Value };
        }

        public static T Average<T>(params T[] values) where T : struct, IUnit
        {
                var avg = new T {Value = values.Average(x => x.Value)};
                return avg;
        }

        public static T Average<T>(this IEnumerable<T> values, T fallbackValue) where T : struct, IUnit
        {
            // Emptiness is checked first so that Average never sees an empty sequence; the
            // sequence is enumerated twice.
            if (!values.Any()) return fallbackValue;

            var avg = new T { Value = values.Average(x => x.Value) };
            return avg;
        }

        public static T? Sum<TSource, T>(this IEnumerable<TSource> values, Func<TSource, T?> getter) where T : struct, IUnit
        {
            return values.Select(x => getter(x)).Sum();
        }

        public static T Sum<TSource, T>(this IEnumerable<TSource> values, Func<TSource, T> getter) where T : struct, IUnit
        {
            return values.Select(x => getter(x)).Sum();
        }

        public static T Sum<T>(this IEnumerable<T> values) where T : struct, IUnit
        {
            // An empty sequence sums to zero.
            T sum = new T {Value = values.Sum(x => x.Value)};
            return sum;
        }

        public static T? Sum<T>(this IEnumerable<T?> values) where T : struct, IUnit
        {
            // Null entries are skipped, so {5, null, 3} sums to 8.
            var sum = values.Sum(x => x == null ? (decimal?)null : x.Value.Value);
            if (!sum.HasValue) return null;
            return new T { Value = sum.Value };
        }

        public static T? Min<T>(params T?[] values) where T : struct, IUnit
        {
            if ((values == null) || (values.Length == 0))
            {
                return null;
            }
            // A null start is replaced by the first non-null entry, and later nulls never replace
            // a value, so {null, 5, 3} gives 3; the result is null only when every entry is null.
            T? result = values[0];
            for (int i = 1; i < values.Length; i++)
            {
                if ((!result.HasValue) || ((values[i].HasValue) && (values[i].Value.Value < result.Value.Value)))
                {
                    result = values[i];
                }
            }
            return result;
        }

        public static T Min<T>(params T[] values) where T : IUnit
        {
            if ((values == null) || (values.Length == 0))
            {
                // A null or empty array throws here, unlike the nullable overload, which returns
                // null; ties keep the earliest entry because the comparison is strict.
                throw new ArgumentNullException(nameof(values));
            }
            T result = values[0];
            for (int i = 1; i < values.Length; i++)
            {
                if (values[i].Value < result.Value)
                {
                    result = values[i];
                }
            }
            return result;
        }


        public static T? Max<T>(params T?[] values) where T : struct, IUnit
        {
            if ((values == null) || (values.Length == 0))
            {
                return null;
            }
            T? result = values[0];
            for (int i = 1; i < values.Length; i++)
            {
                if ((!result.HasValue) || ((values[i].HasValue) && (values[i].Value.Value > result.Value.Value)))
                {
                    result = values[i];
                }
            }
            return result;
        }

        public static T Max<T>(params T[] values) where T : IUnit
        {
            if ((values == null) || (values.Length == 0))
            {
                throw new ArgumentNullException(nameof(values));
            }
            T result = values[0];
            for (int i = 1; i < values.Length; i++)
            {
                if (values[i].Value > result.Value)
                {
                    result = values[i];
                }
            }
            return result;
        }

        public static decimal Bound(decimal min, decimal value, decimal max)
        {
            // min is tested first, so when min exceeds max the minimum wins: Bound(10, 7, 5) gives
            // 10.
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }

	    public static decimal Bound(decimal? min, decimal value, decimal? max)
	    {
            // A missing limit is replaced by the value itself, which leaves that side open:
            // Bound(null, 7, 5) gives 5.
            return Bound(min ?? value, value, max ?? value);
	    }

        public static T Bound<T>(T min, T value, T max) where T : IUnit
        {
            if (value.Value < min.Value)
            {
                return min;
            }
            if (value.Value > max.Value)
            {
                return max;
            }
            return value;
        }

        public static T Bound<T>(T? min, T value, T? max) where T : struct, IUnit
        {
            // min is applied first and then max, so with min 10, max 5 and value 7 the result is
            // 5, whereas the non-nullable overload returns 10.
            if (min.HasValue && min.Value.Value > value.Value)
            {
                value = min.Value;
            }
            if (max.HasValue && max.Value.Value < value.Value)
            {
                value = max.Value;
            }
            return value;
        }

        public static bool ApproximatelyEqual<T>(T a, T b, T epsilon) where T : IUnit
        {
            return ApproximatelyEqual(a.Value, b.Value, epsilon.Value);
        }

        public static bool ApproximatelyEqual(decimal a, decimal b, decimal epsilon)
        {
            // The test is strict, so a difference exactly equal to epsilon counts as unequal: 1.00
            // and 1.05 with epsilon 0.05 give false, and an epsilon of 0 never matches.
            return Math.Abs(a - b) < epsilon;
        }
	}
}
