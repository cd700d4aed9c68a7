/*
 * Holds a site's optional export, generation and battery limits as nullable integers, with units
 * given in each SystemStatus attribute (W or VA). Two methods reduce a soft and hard pair to the
 * single limit that applies: export in watts and generation in volt-amperes. The battery charge
 * and discharge limits are only stored and have no such method. Clone returns an independent copy.
 */
using System;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class SiteLimits : ICloneable
    {
        public SiteLimits()
        {

        }

        /// <summary>
        /// Assigns each argument to its property; the getter methods treat a null value as a limit
        /// that is not set.
        /// </summary>
        public SiteLimits(int? softExportLimit, int? hardExportLimit,
            int? softGenerationLimitVA, int? hardGenerationLimitVA,
            int? maxBatteryChargeW, int? maxBatteryDischargeW)
        {
            SoftExportLimit = softExportLimit;
            HardExportLimit = hardExportLimit;
            SoftGenerationLimitVA = softGenerationLimitVA;
            HardGenerationLimitVA = hardGenerationLimitVA;
            MaxBatteryChargeW = maxBatteryChargeW;
            MaxBatteryDischargeW = maxBatteryDischargeW;
        }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        public int? SoftExportLimit { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        public int? HardExportLimit { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "VA")]
        public int? SoftGenerationLimitVA { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "VA")]
        public int? HardGenerationLimitVA { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        public int? MaxBatteryChargeW { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        public int? MaxBatteryDischargeW { get; set; }

        /// <summary>
        /// Every property is a nullable int, which is a value type, so this shallow copy holds no
        /// state shared with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Returns the stricter of the two export limits when both are set, otherwise whichever one
        /// is set, and null when neither is. For example, soft 5000 and hard 8000 give 5000, soft
        /// 9000 and hard 8000 give 8000, and hard 8000 alone gives 8000. When the values are equal,
        /// the strict &lt; picks the hard limit, which has the same value.
        /// </summary>
        public int? GetFunctionalSiteExportLimitW()
        {
            if (HardExportLimit != null || SoftExportLimit != null)
            {
                if (HardExportLimit != null && SoftExportLimit != null)
                {
                    return SoftExportLimit.Value < HardExportLimit.Value ? SoftExportLimit.Value : HardExportLimit.Value;
                }
                else if (HardExportLimit != null)
                {
                    return HardExportLimit.Value;
                }
                else
                {
                    return SoftExportLimit.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Applies the same rule to the generation pair. For example, soft 4000 VA and hard 3000 VA
        /// give 3000, soft 4000 alone gives 4000, and two null limits give null.
        /// </summary>
        public int? GetFunctionalGenerationLimitVA()
        {
            if (HardGenerationLimitVA != null || SoftGenerationLimitVA != null)
            {
                if (HardGenerationLimitVA != null && SoftGenerationLimitVA != null)
                {
                    return SoftGenerationLimitVA.Value < HardGenerationLimitVA.Value ? SoftGenerationLimitVA.Value : HardGenerationLimitVA.Value;
                }
                else if (HardGenerationLimitVA != null)
                {
                    return HardGenerationLimitVA.Value;
                }
                else
                {
                    return SoftGenerationLimitVA.Value;
                }
            }

            return null;
        }
    }
}
