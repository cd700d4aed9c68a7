/*
 * Holds an integer lower bound, an upper bound and an optional current value, with value equality
 * over all three, so two instances compare and hash alike whenever every field matches.
 */
using System;

namespace Quanotia.Contracts.Api.Settings
{
    public readonly struct MinMaxValueDto : IEquatable<MinMaxValueDto>
    {
        /// <summary>
        /// Values are stored exactly as passed, and nothing checks that min is at most max or that
        /// value lies between them; default(MinMaxValueDto) gives 0, 0 and null.
        /// </summary>
        public MinMaxValueDto(int min, int max, int? value)
        {
            Min = min;
            Max = max;
            Value = value;
        }

        public int Min { get; }
        public int Max { get; }
        public int? Value { get; }
        public static bool operator ==(MinMaxValueDto left, MinMaxValueDto right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(MinMaxValueDto left, MinMaxValueDto right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is MinMaxValueDto dto && Equals(dto);
        }

        public bool Equals(MinMaxValueDto other)
        {
            return Min == other.Min &&
                   Max == other.Max &&
                   Value == other.Value;
        }

        public override int GetHashCode()
        {
            var hashCode = 998178728;
            hashCode = hashCode * -1521134295 + Min.GetHashCode();
            hashCode = hashCode * -1521134295 + Max.GetHashCode();
            // Nullable hashing yields 0 for a missing Value, so (0, 0, null) and (0, 0, 0) hash
            // the same yet stay unequal through Equals, where null only equals null.
            hashCode = hashCode * -1521134295 + Value.GetHashCode();
            return hashCode;
        }
    }
}
