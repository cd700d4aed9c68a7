/*
 * Holds one optional shadow-scan flag in a mutable struct, with equality and hashing that depend
 * on that flag alone.
 */
using System;

namespace Quanotia.Contracts.Api.Settings
{
    public struct ShadowScanSettingsDto : IEquatable<ShadowScanSettingsDto>
    {
        public ShadowScanSettingsDto(bool? isShadowScanEnabled)
        {
            IsShadowScanEnabled = isShadowScanEnabled;
        }

        /// <summary>
        /// Because this is a struct, setting the property on a copy leaves the original unchanged,
        /// and changing it on a value already used as a dictionary key changes its hash, so lookups
        /// stop finding it.
        /// </summary>
        public bool? IsShadowScanEnabled { get; set; }

        public static bool operator ==(ShadowScanSettingsDto left, ShadowScanSettingsDto right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ShadowScanSettingsDto left, ShadowScanSettingsDto right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is ShadowScanSettingsDto dto && Equals(dto);
        }

        public bool Equals(ShadowScanSettingsDto other)
        {
            // null, true and false are three distinct states here, and null equals only null.
            return IsShadowScanEnabled == other.IsShadowScanEnabled;
        }

        public override int GetHashCode()
        {
            var hashCode = -461512353;
            hashCode = hashCode * -1521134295 + IsShadowScanEnabled.GetHashCode();
            return hashCode;
        }
    }
}
