/*
 * Carries an optional export-limit type and an optional wattage limit for a site as a read-only
 * struct; equality and hashing cover both fields together, so the pair compares by content.
 */
using System;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public readonly struct SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto
        :  IEquatable<SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto>
    {
        /// <summary>
        /// Either argument may be null on its own; no check ties a limit type to a wattage or
        /// requires one when the other is set.
        /// </summary>
        public SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(GoodWeSiteExportLimitType? limitType,
            Watt? limitInWatts)
        {
            LimitType = limitType;
            LimitInWatts = limitInWatts;
        }

        public GoodWeSiteExportLimitType? LimitType { get; }
        public Watt? LimitInWatts { get; }

        public static bool operator ==(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto left,
            SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto left,
            SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto dto && Equals(dto);
        }

        public bool Equals(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto other)
        {
            // Both comparisons are lifted over Nullable: two nulls count as equal and one null as
            // unequal, while two present values are compared by the enum comparison and by Watt's
            // own == respectively.
            return LimitType == other.LimitType &&
                   LimitInWatts == other.LimitInWatts;
        }

        public override int GetHashCode()
        {
            var hashCode = 998178728;
            // A missing value hashes as 0, and a present one uses the enum's or Watt's hash; each
            // is folded in by multiplying the running total and then adding.
            hashCode = hashCode * -1521134295 + LimitType.GetHashCode();
            hashCode = hashCode * -1521134295 + LimitInWatts.GetHashCode();
            return hashCode;
        }
    }
}
