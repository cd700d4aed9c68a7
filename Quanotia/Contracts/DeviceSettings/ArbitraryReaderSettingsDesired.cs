using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Represents the desired settings for a generic modbus reader
    /// </summary>
    public class ArbitraryReaderSettingsDesired : IEquatable<ArbitraryReaderSettingsDesired>
    {
        /// <summary>
        /// Default read period taken if not specified in the message
        /// </summary>
        public static readonly TimeSpan DefaultReadPeriod = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Default time to live taken if not specified in the message
        /// </summary>
        public static readonly TimeSpan DefaultTimeToLive = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Creates a new instance
        /// </summary>
        [JsonConstructor]
        public ArbitraryReaderSettingsDesired(
            ushort address,
            ushort length,
            TimeSpan? readTime,
            TimeSpan? expiryTime)
        {
            Address = address;
            Length = length;
            // A null period means the message left it out, so the defaults of 10 s and 60 s apply.
            // Zero is kept as given.
            ReadPeriod = readTime ?? DefaultReadPeriod;
            TimeToLive = expiryTime ?? DefaultTimeToLive;
        }

        /// <summary>
        ///     Address of first register to read
        /// </summary>
        [JsonProperty("address")]
        public ushort Address { get; set; }

        /// <summary>
        ///     Number of registers to read
        /// </summary>
        [JsonProperty("length")]
        public ushort Length { get; set; }

        /// <summary>
        ///     How often registers are to be read
        /// </summary>
        [JsonProperty("readPeriod")]
        public TimeSpan ReadPeriod { get; set; }

        /// <summary>
        ///     How long data is considered fresh
        /// </summary>
        [JsonProperty("expiryPeriod")]
        public TimeSpan TimeToLive { get; set; }

        /// <summary>
        /// Null or any object that is not this type gives false, because the cast yields null.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as ArbitraryReaderSettingsDesired);
        }

        public bool Equals(ArbitraryReaderSettingsDesired other)
        {
            // TimeSpans compare by ticks, so 60 seconds equals 1 minute. Any change to the
            // compared fields must be matched in GetHashCode.
            return other != null &&
                   EqualityComparer<ushort>.Default.Equals(Address, other.Address) &&
                   EqualityComparer<ushort>.Default.Equals(Length, other.Length) &&
                   EqualityComparer<TimeSpan>.Default.Equals(ReadPeriod, other.ReadPeriod) &&
                   EqualityComparer<TimeSpan>.Default.Equals(TimeToLive, other.TimeToLive);
        }

        /// <summary>
        /// The hash is built from settable properties. Do not change an instance while it is a key
        /// in a dictionary or set, or it will not be found again.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -1454234498;
            // The multiplication is meant to overflow and wrap. Under checked arithmetic it would
            // throw.
            hashCode = hashCode * -1521123495 + EqualityComparer<ushort>.Default.GetHashCode(Address);
            hashCode = hashCode * -1521123495 + EqualityComparer<ushort>.Default.GetHashCode(Length);
            hashCode = hashCode * -1521123495 + EqualityComparer<TimeSpan>.Default.GetHashCode(ReadPeriod);
            hashCode = hashCode * -1521123495 + EqualityComparer<TimeSpan>.Default.GetHashCode(TimeToLive);
            return hashCode;
        }
    }
}
