/*
 * Bit-flag uint diagnostic word in which each named condition is a single bit, from BatteryVoltLow
 * at bit 0 to DischargeModeForBP at bit 29. Several conditions can be set at once and are tested
 * with & or HasFlag. A raw value of 0x00003, for example, reads as BatteryVoltLow | BatterySOCLow.
 * Bits 30 and 31 have no names.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum  DiagStatus: uint
    {
       None = 0x00000,
       BatteryVoltLow = 0x00001,
       BatterySOCLow = 0x00002,
       BatterySOCInBack = 0x00004,

       BMSDischargeDisable = 0x00008,
       DischargeTimeOn = 0x00010,
       ChargeTimeOn = 0x00020,
       DischargeDriveOn = 0x00040,
       BMSDischgCurrentLow = 0x00080,
       DischargeCurrentLow = 0x00100,
       MeterCommLoss = 0x00200,
       MeterConnectReverse = 0x00400,
       SelfUseLoadLight = 0x00800,
       EMSDischargeIZero = 0x01000,
       DischargeBUSHigh = 0x02000,
       BatteryDisconnect = 0x04000,
       BatteryOvercharge = 0x08000,
       BMSOverTemperature = 0x10000,
       BMSOvercharge = 0x20000,
       BMSChargeDisable = 0x40000,
       SelfUseOff = 0x80000,

       SOCDeltaOverRange = 0x100000,
       BatterySelfDischarge = 0x200000,
       OffgridSOCLow = 0x400000,
       GridWaveUnstable = 0x800000,
       FeedPowerLimit = 0x1000000,
       PFValueSet = 0x2000000,
       RealPowerLimit = 0x4000000,
       DCOutputOn = 0x8000000,

    /// <summary>
    ///  BP: by-pass
    /// </summary>
    SOCProtectOff = 0x10000000,
    DischargeModeForBP = 0x20000000
    }
}
