/*
 * Converts between a site export limit type and the pair of boolean register flags that encodes
 * it, in both directions.
 */
using System;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Utils;

namespace Quanotia.Bands
{
    public static class Interpreter
    {
        public static GoodWeSiteExportLimitType GetFrom2Registers(bool doesRequireExportLimit, bool hardwareFeedPowerDisable)
        {
            // Flags map as (false, false) NoLimit, (true, false) SoftLimit, (false, true)
            // HardLimit; both set give the special combined type.
            var v = doesRequireExportLimit
                ? (hardwareFeedPowerDisable ? GoodWeSiteExportLimitType.GoodWeSpecial : GoodWeSiteExportLimitType.SoftLimit)
                : (hardwareFeedPowerDisable ? GoodWeSiteExportLimitType.HardLimit : GoodWeSiteExportLimitType.NoLimit);
            return v;
        }

        public static (bool DoesRequireExportLimit, bool HardwareFeedPowerDisable) Get2Registers(GoodWeSiteExportLimitType v)
        {
            switch (v)
            {
                case GoodWeSiteExportLimitType.NoLimit: return (false, false);
                case GoodWeSiteExportLimitType.SoftLimit: return (true, false);
                case GoodWeSiteExportLimitType.HardLimit: return (false, true);
                case GoodWeSiteExportLimitType.GoodWeSpecial: return (true, true);
                // FlexibleSoftLimit shares SoftLimit's flag pair, so converting it back through
                // GetFrom2Registers yields SoftLimit.
                case GoodWeSiteExportLimitType.FlexibleSoftLimit: return (true, false);

                default:
                    // Any value without a case, such as an undefined integer cast to the enum,
                    // throws.
                    throw new InvalidOperationException();
            }
        }
    }
}
