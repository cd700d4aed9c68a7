/*
 * Holds a site's export and generation limits as one value type and compares them by value. The
 * constructor stores all six nullable limits. The equality operators, both Equals overloads and
 * the hash code all build on the same field-by-field comparison, so they agree on which values
 * count as equal.
 */
using System;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// Export limits are in watts and generation limits in volt-amps. Each of the three levels can
    /// be null on its own.
    /// </summary>
    public struct SiteLimits : IEquatable<SiteLimits>
    {
        /// <summary>
        /// Stores every limit as given. No ordering between the functional, soft and hard levels is
        /// checked.
        /// </summary>
        public SiteLimits(Watt? functionalSiteExportLimitW, Watt? softSiteExportLimitW,
            Watt? hardSiteExportLimitW,
            VoltAmps? functionalSiteGenerationLimitVA,
            VoltAmps? softSiteGenerationLimitVA,
            VoltAmps? hardSiteGenerationLimitVA)
        {
            FunctionalSiteExportLimitW = functionalSiteExportLimitW;
            SoftSiteExportLimitW = softSiteExportLimitW;
            HardSiteExportLimitW = hardSiteExportLimitW;
            FunctionalSiteGenerationLimitVA = functionalSiteGenerationLimitVA;
            SoftSiteGenerationLimitVA = softSiteGenerationLimitVA;
            HardSiteGenerationLimitVA = hardSiteGenerationLimitVA;
        }

        public Watt? FunctionalSiteExportLimitW { get; }
        public Watt? SoftSiteExportLimitW { get; }
        public Watt? HardSiteExportLimitW { get; }
        public VoltAmps? FunctionalSiteGenerationLimitVA { get; set; }
        public VoltAmps? SoftSiteGenerationLimitVA { get; }
        public VoltAmps? HardSiteGenerationLimitVA { get; }

        /// <summary>
        /// Calls the SiteLimits overload of Equals directly, so the operator compares fields
        /// without boxing either side.
        /// </summary>
        public static bool operator ==(SiteLimits left, SiteLimits right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SiteLimits left, SiteLimits right)
        {
            // Defined as the negation of ==, so the two operators can never disagree.
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Only a boxed SiteLimits is unboxed and compared field by field; null or an object of
            // any other type returns false.
            return obj is SiteLimits limits && Equals(limits);
        }

        public bool Equals(SiteLimits other)
        {
            // All six limits must match; a difference at any one level makes the two values
            // unequal.
            return FunctionalSiteExportLimitW == other.FunctionalSiteExportLimitW &&
                   SoftSiteExportLimitW == other.SoftSiteExportLimitW &&
                   HardSiteExportLimitW == other.HardSiteExportLimitW &&
                   FunctionalSiteGenerationLimitVA == other.FunctionalSiteGenerationLimitVA &&
                   SoftSiteGenerationLimitVA == other.SoftSiteGenerationLimitVA &&
                   HardSiteGenerationLimitVA == other.HardSiteGenerationLimitVA;
        }

        public override int GetHashCode()
        {
            // Builds the hash from just two limits, the functional export and functional
            // generation levels. Because Equals compares both of these, equal values still get
            // equal hashes.
            var hashCode = 998178728;
            hashCode = hashCode * -1521134295 + FunctionalSiteExportLimitW.GetHashCode();
            hashCode = hashCode * -1521134295 + FunctionalSiteGenerationLimitVA.GetHashCode();
            return hashCode;
        }
    }
}
