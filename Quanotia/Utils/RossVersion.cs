/*
 * Wraps a firmware version and sorts it into device families by numeric range: below 3.0 or 6.x is
 * Ross, 3.x is EMS gen2 and 4.x is EMS gen3. It then answers feature questions by comparing the
 * version against per-family minimums. The version comes from a System.Version or a parsed string,
 * or stays null from the parameterless constructor, and the property has only a getter so it never
 * changes afterwards. Many feature properties go through the three private IsXOnlyVersionOfAtLeast
 * helpers, which need both the family and the minimum, while several compare the raw number with
 * no family check. Versions 5.x and 7.0 or later belong to none of the families.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quanotia.Utils
{
    public class RossVersion
    {
        private static readonly Version EarliestVersionThatSupportsWACountry = new Version(1, 5, 17, 29);

        /// <summary>
        /// Leaves the version null, which the explicit null guards treat as no family and no
        /// feature.
        /// </summary>
        public RossVersion()
        {
            RossVersionNumber = null;
        }

        /// <summary>
        /// Text that ConvertVersionStringToVersion cannot parse leaves the version null.
        /// </summary>
        public RossVersion(string versionString)
        {
            RossVersionNumber = ConvertVersionStringToVersion(versionString);
        }

        public RossVersion(Version rossVersionNumber)
        {
            RossVersionNumber = rossVersionNumber;
        }

        public Version RossVersionNumber { get; }

        public bool IsRoss
        {
            // Ross covers everything below 3.0 plus the 6.x range, so 6.2 is Ross while 5.0 and
            // 7.0 are not.
            get => (RossVersionNumber != null && RossVersionNumber < new Version(3, 0)) ||
                   (RossVersionNumber >= new Version(6, 0) && RossVersionNumber < new Version(7, 0));
        }

        public bool IsEmsAny
        {
            get { return IsEmsGen2 || IsEmsGen3; }
        }

        public bool IsEmsGen2
        {
            get
            {
                return RossVersionNumber != null &&
                       RossVersionNumber >= new Version(3, 0) &&
                       RossVersionNumber < new Version(4, 0);
            }
        }

        public bool IsEmsGen3
        {
            get
            {
                return RossVersionNumber != null &&
                       RossVersionNumber >= new Version(4, 0) &&
                       RossVersionNumber < new Version(5, 0);
            }
        }

        public bool IsRoss1
        {
            // The null-conditional makes a null version compare unequal to 1, so the result is
            // false.
            get { return RossVersionNumber?.Major == 1; }
        }

        public bool IsRoss2
        {
            // The 6.x range also counts as Ross 2, matching its place in IsRoss.
            get { return RossVersionNumber?.Major == 2 || (RossVersionNumber >= new Version(6, 0) && RossVersionNumber < new Version(7, 0)); }
        }

        public bool IsRoss2OrAbove
        {
            // Only the major number is tested, so EMS 3.x and 4.x and anything from 6.0 up also
            // count; unlike IsRoss2 there is no upper bound at 7.
            get { return RossVersionNumber?.Major >= 2; }
        }

        public bool SupportsWACountry
        {
            get { return RossVersionNumber != null && RossVersionNumber >= EarliestVersionThatSupportsWACountry; }
        }

        public bool SupportsRoss2Schedules
        {
            // There is no family check, so an EMS 3.x or 4.x version passes this and the
            // user-schedule check below.
            get { return RossVersionNumber != null && RossVersionNumber >= new Version(2, 1); }
        }

        public bool SupportsRoss2UserSchedules
        {
            get { return RossVersionNumber != null && RossVersionNumber >= new Version(2, 4); }
        }

        public bool SupportsRossConfigurableRelays
        {
            // Through the Ross-only helper, 6.0 qualifies because it is Ross and at least 2.7,
            // while 2.6 and every EMS version do not.
            get { return IsRossOnlyVersionOfAtLeast(2, 7); }
        }

        public bool SupportsEmsRelaySettings
        {
            get { return IsEmsGen2OnlyVersionOfAtLeast(3, 2) || IsEmsGen3OnlyVersionOfAtLeast(4, 1); }
        }

        public bool SupportsSmartRelaySettings
        {
            get
            {
                return IsRossOnlyVersionOfAtLeast(2, 18) ||
                       IsEmsGen2OnlyVersionOfAtLeast(3, 2) ||
                       IsEmsGen3OnlyVersionOfAtLeast(4, 2);
            }
        }

        public bool SupportsAcCoupledMode
        {
            get { return IsRossOnlyVersionOfAtLeast(2, 6) || IsEmsGen3OnlyVersionOfAtLeast(4, 1); }
        }

        public bool SupportsDred
        {
            // Every EMS gen2 version qualifies, gen3 needs 4.1 or later, and Ross never qualifies.
            get { return IsEmsGen2 || IsEmsGen3OnlyVersionOfAtLeast(4, 1);; }
        }

        public bool SupportsImprovedSocCalc
        {
            get { return IsRossOnlyVersionOfAtLeast(2, 17) || IsEmsGen2OnlyVersionOfAtLeast(3, 0); }
        }

        public bool SupportsSiteCoordinator
        {
            get
            {
                return IsRossOnlyVersionOfAtLeast(2, 17) ||
                       IsEmsGen2OnlyVersionOfAtLeast(3, 0) ||
                       IsEmsGen3OnlyVersionOfAtLeast(4, 2);
            }
        }
        public bool SupportsNetworkLimits
        {
            get { return IsRossOnlyVersionOfAtLeast(2, 18) || IsEmsAny; }
        }

        public bool SupportsGenerationLimits
        {
            get { return IsRossOnlyVersionOfAtLeast(2, 18) || IsEmsAny; }
        }

        public bool HasControlCapability
        {
            // ross version 2.4 supports multiple user schedules
            get
            {
                // Any Ross 1 minor counts, Ross 2 needs 2.4 onward with 6.x included, gen2 needs
                // 3.2, and every gen3 version passes because 4.0 is gen3's floor.
                return IsRoss1 ||
                       (IsRossOnlyVersionOfAtLeast(2, 4)) ||
                       IsEmsGen2OnlyVersionOfAtLeast(3, 2) ||
                       IsEmsGen3OnlyVersionOfAtLeast(4, 0);
            }
        }

        public bool SupportsSmartLoadControl
        {
            get
            {
                return IsRossOnlyVersionOfAtLeast(2, 18) ||
                       IsEmsGen2OnlyVersionOfAtLeast(3, 2) ||
                       IsEmsGen3OnlyVersionOfAtLeast(4, 2);
            }
        }

        public bool SoftwareSupportsStandardSiteLimits
        {
            // gen2 web supports standard site limits, Gen3 web doesn't
            get { return IsEmsGen2; }
        }

        public bool SoftwareSupportsGoodweSiteLimits
        {
            // Ross web supports Goodwe, Ems gen3 web supports Goodwe
            get { return IsRoss || IsEmsGen3; }
        }

        public bool IsSiInverter
        {
            get { return IsEmsGen2; }
        }

        public bool RossSupportsBleCommsStatus
        {
            // Like the relay-state and AC-coupled checks below, this compares the raw number only,
            // so EMS versions pass too.
            get { return RossVersionNumber != null && RossVersionNumber >= new Version(2, 5); }
        }

        public bool RossSupportsBandReaderService
        {
            get { return RossVersionNumber != null && RossVersionNumber >= new Version(2, 5); }
        }

        public bool RossSupportsRelayState
        {
            get { return RossVersionNumber != null && RossVersionNumber >= new Version(2, 8); }
        }

        public bool RossSupportsAcCoupledMode
        {
            get { return RossVersionNumber != null && RossVersionNumber >= new Version(2, 8); }
        }

        public bool RossSupportsV1MeterTest
        {
            get { return IsRossOnlyVersionOfAtLeast(2, 3); }
        }

        public bool RossSupportsV2MeterTest
        {
            get { return IsRossOnlyVersionOfAtLeast(2, 9); }
        }

        public bool SupportsCloudMeterCheck
        {
            get { return IsEmsGen3OnlyVersionOfAtLeast(4, 1); }
        }

        /// <summary>
        /// Gen3 qualifies only from 4.1, through SupportsCloudMeterCheck.
        /// </summary>
        public bool SupportsMeterCheck
        {
            // If ROSS V1, it must be version 2.3 or higher
            // EMS GEN2 systems supports the meter check.
            get { return RossSupportsV1MeterTest || IsEmsGen2 || SupportsCloudMeterCheck; }
        }

        public bool RossSupportsAS477722020GridSafteyProfile
        {
            get { return IsRossOnlyVersionOfAtLeast(2, 13); }
        }

        public bool SupportsCsipFlexibleExports
        {
            // Ross needs 2.4 or later through SupportsRoss2UserSchedules, while every gen2 version
            // and gen3 from 4.2 also qualify.
            get { return (IsRoss && SupportsRoss2UserSchedules) || IsEmsGen2 || IsEmsGen3OnlyVersionOfAtLeast(4, 2); }
        }

        public bool SupportsOnlineBatterySetup
        {
            get { return IsEmsGen3OnlyVersionOfAtLeast(4, 1); }
        }

        public bool SupportsEmsSchedules
        {
            get { return IsEmsGen2OnlyVersionOfAtLeast(3, 2) || IsEmsGen3OnlyVersionOfAtLeast(4, 2); }
        }

        /// <summary>
        /// The family test comes before the minimum, so a higher EMS number cannot satisfy a Ross
        /// minimum: 3.5 fails a check against 2.7.
        /// </summary>
        private bool IsRossOnlyVersionOfAtLeast(int major, int minor)
        {
            return RossVersionNumber != null && IsRoss && RossVersionNumber >= new Version(major, minor);
        }

        private bool IsEmsGen2OnlyVersionOfAtLeast(int major, int minor)
        {
            return RossVersionNumber != null && IsEmsGen2 && RossVersionNumber >= new Version(major, minor);
        }

        private bool IsEmsGen3OnlyVersionOfAtLeast(int major, int minor)
        {
            return RossVersionNumber != null && IsEmsGen3 && RossVersionNumber >= new Version(major, minor);
        }

        private static Version ConvertVersionStringToVersion(string versionString)
        {
            if (versionString != null)
            {
                // Removes the "ROSS v" prefix and turns comma-space separators into dots, so "ROSS
                // v2, 17, 3" becomes "2.17.3" and parses as 2.17.3.
                versionString = versionString.Replace("ROSS v", "").Replace(", ", ".");
                if (Version.TryParse(versionString, out var version))
                {
                    return version;
                }
            }
            // Null input, or text Version.TryParse rejects such as a lone "2", gives null instead
            // of throwing.
            return null;
        }
    }
}
