/*
 * Holds one reported error: a kind, a text, an optional numeric code, and optional first-seen,
 * latest-seen and occurrence-count values, all settable and all tagged with the same SystemStatus
 * and Display metadata. ErrorCodeParsed is not stored; it is worked out from ErrorCode on each
 * read. Equals compares the six stored properties, and GetHashCode folds the same six, so equal
 * instances hash alike.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Quanotia.Utils;
    using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;

    public class Error : IEquatable<Error>
    {
        /// <summary>
        /// Leaves Type at the enum's default value and every other stored property null, for
        /// callers that fill properties afterwards.
        /// </summary>
        public Error()
        {
        }

        public Error(
            SystemStatusError type,
            string description,
            uint? errorCode,
            DateTime? firstUtc,
            DateTime? latestUtc,
            ulong? count)
        {
            this.Type = type;
            this.Description = description;
            this.ErrorCode = errorCode;
            this.FirstUtc = firstUtc;
            this.LatestUtc = latestUtc;
            this.Count = count;
        }

        /// <summary>
        /// Leaves FirstUtc, LatestUtc and Count null, so this instance equals one from the
        /// six-argument constructor only if that one was given nulls for all three.
        /// </summary>
        public Error(
            SystemStatusError type,
            string description,
            uint? errorCode)
        {
            this.Type = type;
            this.Description = description;
            this.ErrorCode = errorCode;
        }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Type")]
        public SystemStatusError Type { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Description")]
        public string Description { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Code")]
        public uint? ErrorCode { get; set; }

        /// <summary>
        /// Computed on each read: null when ErrorCode is null, otherwise whatever
        /// ErrorCodeUtilities returns for the code; with no setter, JSON can write it out but never
        /// set it.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Code (Parsed)")]
        public string ErrorCodeParsed => this.ErrorCode.HasValue ? ErrorCodeUtilities.GetErrorCodeNameOrNull(this.ErrorCode.Value) : null;

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "FirstUtc")]
        [JsonConverter(typeof(UtcTimestampConverter))]
        public DateTime? FirstUtc { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "LatestUtc")]
        [JsonConverter(typeof(UtcTimestampConverter))]
        public DateTime? LatestUtc { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Count")]
        public ulong? Count { get; set; }

        /// <summary>
        /// Nullable fields use lifted ==, so two nulls match and null never matches a value, not
        /// even 0; Description is compared as an ordinal string.
        /// </summary>
        public bool Equals(Error other)
        {
            return this.Type == other.Type &&
                this.Description == other.Description &&
                this.ErrorCode == other.ErrorCode &&
                this.FirstUtc == other.FirstUtc &&
                this.LatestUtc == other.LatestUtc &&
                this.Count == other.Count;
        }

        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Start at 17, then for each field hash = hash * 23 + fieldHash, e.g. a first
                // field hash of 5 gives 17 * 23 + 5 = 396; null fields fold in as their type's
                // default and a null Description as the text "null", which only makes instances
                // that Equals already tells apart hash alike.
                var hash = 17;
                hash = hash * 23 + this.Type.GetHashCode();
                hash = hash * 23 + (this.Description ?? "null").GetHashCode();
                hash = hash * 23 + this.ErrorCode.GetValueOrDefault().GetHashCode();
                hash = hash * 23 + this.FirstUtc.GetValueOrDefault().GetHashCode();
                hash = hash * 23 + this.LatestUtc.GetValueOrDefault().GetHashCode();
                hash = hash * 23 + this.Count.GetValueOrDefault().GetHashCode();
                return hash;
            }
        }
    }
}
