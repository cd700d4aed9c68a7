/*
 * Pairs an optional flag for whether the site needs an export limit with a MinMaxValueDto giving
 * the limit's bounds and value; equality and hashing defer to the nested struct for the limit
 * part.
 */
using System;

namespace Quanotia.Contracts.Api.Settings
{
    public readonly struct SiteExportSettingsDto : IEquatable<SiteExportSettingsDto>
    {
        /// <summary>
        /// siteExportLimitInWatts can never be null, and passing default gives bounds of 0 and 0
        /// with a null value.
        /// </summary>
        public SiteExportSettingsDto(bool? doesSiteRequireExportLimit, MinMaxValueDto siteExportLimitInWatts)
        {
            DoesSiteRequireExportLimit = doesSiteRequireExportLimit;
            SiteExportLimitInWatts = siteExportLimitInWatts;
        }

        public bool? DoesSiteRequireExportLimit { get; }
        public MinMaxValueDto SiteExportLimitInWatts { get; }

        public static bool operator ==(SiteExportSettingsDto left, SiteExportSettingsDto right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SiteExportSettingsDto left, SiteExportSettingsDto right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is SiteExportSettingsDto dto && Equals(dto);
        }

        public bool Equals(SiteExportSettingsDto other)
        {
            // Two settings match only when the flag matches and MinMaxValueDto.Equals finds Min,
            // Max and Value all equal.
            return DoesSiteRequireExportLimit == other.DoesSiteRequireExportLimit &&
                   SiteExportLimitInWatts.Equals(other.SiteExportLimitInWatts);
        }

        public override int GetHashCode()
        {
            var hashCode = 998178728;
            hashCode = hashCode * -1521134295 + DoesSiteRequireExportLimit.GetHashCode();
            // Folds in the nested struct's own hash, which already mixes Min, Max and Value, so
            // any change to those fields feeds into this hash too.
            hashCode = hashCode * -1521134295 + SiteExportLimitInWatts.GetHashCode();
            return hashCode;
        }
    }
}
