using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// A 16-bit setting word with bits 0 to 10 named. Each bit chooses between two behaviours, and
    /// a cleared bit selects the "0" option in the member's comment.
    /// </summary>
    [Flags]
    public enum FPSetting : ushort
    {
        /// <summary>
        /// No member is zero, so an all-clear word formats as "0" and not as a name.
        /// </summary>
        OFSlopePowerHold = 1 << 0,      // overfrequency slope: 0 - fix slope; 1 - power hold状态
        UFSlopePowerHold = 1 << 1,      // underfrequency slope: 0 - fix slope; 1 - power hold状态
        OFFixSlopePn = 1 << 2,          // overfrequency folat slope type， 0 - positive slope; 1 - negetive slope
        UFFixSlopePn = 1 << 3,          // underfrequency folat slope type，0 - positive slope; 1 - negetive slope
        RecoverFixPower = 1 << 4,       // set power after recovery; 0 - Power based on recovery; 1 - Fixed power after recovery
        StopModeOFChargeEn = 1 << 5,    // In the stop mode, it is overfrequency power to charge the battery
        StopModeUFDischargeEn = 1 << 6, // In the stop mode, it is underfrequency power to discharge the battery
        OFRecoverPrate = 1 << 7,        // Rated ramp-rate output power during overfrequency recovery
        UFRecoverPrate = 1 << 8,        // Rated ramp-rate output power during the recovery of underfrequency
        /// <summary>
        /// Separate bit from OFFixSlopePn at bit 2; the two have different names and must not be
        /// mixed up.
        /// </summary>
        OFFixSlopePm = 1 << 9,          // overfrequency slope symbol，0 - positive slope; 1 - negetive slope
        UFFixSlopePm = 1 << 10          // underfrequency symbol，0 - positive slope; 1 - negetive slope
    }
}
