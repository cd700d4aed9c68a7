/*
 * Picks a battery limits provider by manufacturer, building a new instance on each call.
 */
using Quanotia.Contracts.DeviceSettings;
using System;

namespace Quanotia.Utils
{
    public static class BatteryLimitsUtility
    {
        /// <returns>The battery limits or throws an exception if none could be found.</returns>
        public static IBatteryLimitsProvider GetBatteryLimitsOrThrow(Manufacturer manufacturer)
        {
            switch (manufacturer)
            {
                case Manufacturer.Pylon:
                    return new PylonBatteryLimitsProvider();

                case Manufacturer.Custom:
                    return new CustomBatteryLimitsProvider();

                case Manufacturer.None:
                    return new NoneBatteryLimitsProvider();

                // Any manufacturer besides Pylon, Custom and None lands here. A manufacturer added
                // to the enum needs a new case, or callers get this exception with the value in
                // its message.
                default:
                    throw new Exception($"No battery defaults provider found for {manufacturer} in {nameof(BatteryLimitsUtility)}.{nameof(GetBatteryLimitsOrThrow)}");
            }
        }
    }
}
