/*
 * Turns a Goodwe firmware version string into a pair of 16-bit Arm and Dsp numbers, and compares
 * such pairs by value. GetOrThrow gets the two parts from InverterAdapterHelper.ExtractArmAndDsp
 * and parses each with the invariant culture. TryGet wraps GetOrThrow and turns any exception into
 * false, and GetOrZeros falls back further to a zero pair. Equality, both operators and the hash
 * all use both numbers.
 */
using System;
using System.Globalization;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    ///   Goodwe Arm and Dsp versions
    /// </summary>
    public readonly struct ArmAndDspVersions : IEquatable<ArmAndDspVersions>
    {
        public ArmAndDspVersions(ushort armVersion, ushort dspVersion)
        {
            ArmVersion = armVersion;
            DspVersion = dspVersion;
        }

        public ushort ArmVersion { get; }

        public ushort DspVersion { get; }


        public static bool operator ==(ArmAndDspVersions left, ArmAndDspVersions right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ArmAndDspVersions left, ArmAndDspVersions right)
        {
            // Built on == so that both operators always agree with Equals.
            return !(left == right);
        }

        /// <summary>
        ///   Get the value or throw
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public static ArmAndDspVersions GetOrThrow(string firmwareVersion)
        {
            var (armVersionStr, dspVersionStr) = InverterAdapterHelper.ExtractArmAndDsp(firmwareVersion);
            // A null part means the string could not be split, so this throws before any parsing
            // is tried.
            if (armVersionStr == null || dspVersionStr == null)
            {
                throw new InvalidOperationException("Failed to extract Arm and Dsp versions from goodwe firmware version '" + firmwareVersion + ", arm: " + armVersionStr + ", dsp: " + dspVersionStr);
            }

            try
            {
                // ushort.Parse accepts only whole numbers from 0 to 65535, so a part such as
                // "70000" or "1.2" throws and is rethrown below with that error as the inner
                // exception.
                var armVersion = ushort.Parse(armVersionStr, CultureInfo.InvariantCulture);
                var dspVersion = ushort.Parse(dspVersionStr, CultureInfo.InvariantCulture);
                var v = new ArmAndDspVersions(armVersion, dspVersion);

                return v;
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException("Failed to pass goodwe firmware version '" + firmwareVersion + "' arm: " + armVersionStr + ", dsp: " + dspVersionStr, exception);
            }
        }

        /// <summary>
        ///   Try to get the value
        /// </summary>
        public static bool TryGet(string firmwareVersion, out ArmAndDspVersions? v)
        {
            try
            {
                v = GetOrThrow(firmwareVersion);
                return true;
            }
            catch
            {
                // Every failure from GetOrThrow ends here, whether the split or the parse failed,
                // so callers cannot tell which one it was.
                v = null;
                return false;
            }
        }

        /// <summary>
        ///   Try to get otherwise return zeros
        /// </summary>
        public static ArmAndDspVersions GetOrZeros(string firmwareVersion)
        {

            if (!TryGet(firmwareVersion, out var v))
            {
                // A zero pair looks the same as a firmware that really reports "0" for both parts.
                return new ArmAndDspVersions(0, 0);
            }

            // v is never null here, because TryGet sets it whenever it returns true.
            return v.Value;
        }


        public override bool Equals(object obj)
        {
            return obj is ArmAndDspVersions versions && Equals(versions);
        }

        public bool Equals(ArmAndDspVersions other)
        {
            return ArmVersion == other.ArmVersion&&
                   DspVersion == other.DspVersion;
        }

        public override int GetHashCode()
        {
            // Mixes both numbers with a fixed seed and multiplier, so equal pairs always get equal
            // hashes; in the default unchecked context the multiplication wraps on overflow.
            int hashCode = 2014650747;
            hashCode = hashCode * -1521134295 + ArmVersion.GetHashCode();
            hashCode = hashCode * -1521134295 + DspVersion.GetHashCode();
            return hashCode;
        }
    }
}
