/*
 * Ushort codes for energy control. EnergyControlSwitch is a bit set of modes in bits 0–11 that
 * combine with |, where 0x20 is bit 5. EquipmentClassFaultCode is also a bit set, with one named
 * bit. EMSCheckState is a plain three-value state that holds one value at a time.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum EnergyControlSwitch : ushort
    {
        None  = 0x0,
        SelfUse = 0x0001,
        OptimizeRevenue = 0x0002,

        EnergyStorageOffGrid = 0x0004,
        BatteryWakeUp = 0x0008,
        BackupBattery = 0x0010,
        ChargeBatteryFromGrid = 0x20, 

        FeedPriorityMode = 0x0040,
        NightBatteryOverDischargeRetentionEnable = 0x0080,
        MainsPowerDynamicAdjustEnableBatteryStronglyCharged = 0x0100,

        BatteryCurrentCorrectionEnable = 0x0200,
        BatteryTherapyMode = 0x0400,
        PeakShavingMode = 0x0800
    
    }

    [Flags]
    public enum EquipmentClassFaultCode: ushort
    {
        None = 0x0000,
        GridVoltageSamplingError = 0x0001


    }

    public enum EMSCheckState: ushort
    {
        Checking = 0,
        Normal = 1,
        Fault = 2
    }
}
