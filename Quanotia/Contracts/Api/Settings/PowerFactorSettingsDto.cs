/*
 * Wraps a single optional decimal power factor in a read-only struct whose equality and hashing
 * follow that one value, so settings compare by content.
 */
using System;

namespace Quanotia.Contracts.Api.Settings
{
    public readonly struct PowerFactorSettingsDto : IEquatable<PowerFactorSettingsDto>
    {
        public PowerFactorSettingsDto(decimal? powerFactorMinus1To1)
        {
            PowerFactorMinus1To1 = powerFactorMinus1To1;
        }

        /// <summary>
        /// Nothing here limits the decimal to any range; it is kept exactly as the constructor
        /// received it.
        /// </summary>
        public decimal? PowerFactorMinus1To1 { get; }

        public static bool operator ==(PowerFactorSettingsDto left, PowerFactorSettingsDto right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(PowerFactorSettingsDto left, PowerFactorSettingsDto right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is PowerFactorSettingsDto dto && Equals(dto);
        }

        public bool Equals(PowerFactorSettingsDto other)
        {
            // This is a lifted decimal comparison: two nulls are equal, null and any number are
            // not, and decimal compares by numeric value, so 0.9m equals 0.90m.
            return PowerFactorMinus1To1 == other.PowerFactorMinus1To1;
        }

        public override int GetHashCode()
        {
            var hashCode = 998178728;
            hashCode = hashCode * -1521134295 + PowerFactorMinus1To1.GetHashCode();
            return hashCode;
        }
    }
}
