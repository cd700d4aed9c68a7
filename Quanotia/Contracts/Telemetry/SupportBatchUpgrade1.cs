using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// This is the new flags based mode
    /// </summary>
    [Flags]
    public enum SupportBatchUpgrade1 : ushort
    {
        /// <summary>
        /// DSP support is bit 0 and ARM support is bit 4. Bits 1 to 3 are not defined.
        /// </summary>
        None = 0x0000,
        DSPBatchUpgradeSupport = 0x0001,
        ARMBatchUpgradeSupport = 0x0010
    }
}
