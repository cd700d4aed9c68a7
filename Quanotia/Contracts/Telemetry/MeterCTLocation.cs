/*
 * Bit flags for meter and CT placement and related switch settings, held in 16 bits.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum MeterCTLocation : ushort
    {
        None = 0,
        /// <summary>
        /// Flags start at bit 1, and bit 0 has no member; the trailing comments give each bit
        /// position.
        /// </summary>
        MeterAtMainPowerGrid = 1 << 1,
        CTAtMainPowerGrid = 1 << 2,
        Reserved = 1 << 3,
        EPMswitch = 1 << 4,// 4
        FailSafeswitch = 1 << 5,// 5
        PowerControlMode = 1 << 6,// 6
        AntiBackflowCurrentSetting = 1 << 7,// 7
        ExternalEPMSwitchingStatus = 1 << 8,// 8
        ExternalEPMofFailsafeSwitchingState = 1 << 9,// 9
        ParallelAntiReverseFlowPowerSettingSwitch = 1 << 10,// 10
        ParallelAntiReverseCurrentSettingSwitch = 1 << 11,// 11
        ParallelPowerControlMode = 1 << 12// 12
    }
}
