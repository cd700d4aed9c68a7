using System;

namespace Quanotia.Contracts.Batteries.PylonUS
{
    /// <summary>
    /// This is the status of packs 1 to 8 in a US pack.
    /// It includes the voltage summary, over and under voltage
    /// summary, and all over current conditions.
    /// </summary>
    [Flags]
    public enum PylonUSPackStatus1 : byte
    {
        /// <summary>
        /// Bit layout differs from PylonPackStatus1: here 0x02 is cell undervoltage, and 0x08 has
        /// no member.
        /// </summary>
        None = 0x00,
        ModuleOverVoltage = 0x01,
        CellUnderVoltage = 0x02,
        ChargeOverCurrent = 0x04,
        DischargeOverCurrent = 0x10,
        DischargeOverTemperature = 0x20,
        ChargeOverTemperature = 0x40,

        /// <summary>
        /// This is potentially a fatal error. Unit still might have power!
        /// </summary>
        ModuleUnderVoltage = 0x80,
    }

    /// <summary>
    /// This is the status of packs 1 to 8. If bit is 0, communications is normal. If bit is 1 we get Null
    /// </summary>
    /// <remarks>
    /// The flags don't include the full list mentioned in the document. Check the document when working with this field!
    /// </remarks>
    [Flags]
    public enum PylonUSPackStatus3 : byte
    {
        /// <summary>
        /// Bits differ from the LV PylonPackStatus3, for example FullyCharged is 0x08 here, not
        /// 0x02.
        /// </summary>
        None = 0x00,
        Buzzer = 0x01,
        FullyCharged = 0x08,
        Heater = 0x20,
        EffectiveDischargeCurrent = 0x40,
        EffectiveChargeCurrent = 0x80
    }

    /// <summary>
    /// Indicates what protective function is in effect from an alarm separate to PylonUSPackStatus1 above
    /// This base status doesn't contain all of the states of individual packs, just the processors state.
    /// </summary>
    [Flags]
    public enum PylonUSProtect1 : byte
    {
        None = 0x00,
        Unknown0 = 0x01,
        MOSFETOverTemp = 0x02,
        CellUnderTemp = 0x04,
        CellOverTemp = 0x08,
        CellUnderVoltage = 0x10,
        CellOverVoltage = 0x20,
        ModuleUnderVoltage = 0x40,
        ModuleOverVoltage = 0x80
    }

    [Flags]
    public enum PylonUSProtect2 : byte
    {
        None = 0x00,
        Unknown0 = 0x01,
        Unknown1 = 0x02,
        Unknown2 = 0x04,
        BMSError = 0x08,
        Unknown3 = 0x10,
        DischargeOverCurrent = 0x20,
        ChargeOverCurrent = 0x40,
        Unknown7 = 0x80
    }

    /// <summary>
    /// These alarms are an overall pack alarm status, not the particular status of a module.
    /// </summary>
    [Flags]
    public enum PylonUSAlarm1 : byte
    {
        None = 0x00,

        /// <summary>
        /// Cell, MOSFET, or module cell voltage delta exceeded
        /// </summary>
        HighCellVoltageDifference = 0x01,

        MOSFETHighTemp = 0x02,
        CellLowTemp = 0x04,
        CellHighTemp = 0x08,
        CellLowVoltage = 0x10,
        CellHighVoltage = 0x20,
        ModuleLowVoltage = 0x40,
        ModuleHighVoltage = 0x80
    }

    [Flags]
    public enum PylonUSAlarm2 : byte
    {
        None = 0x00,
        Unknown0 = 0x01,
        Unknown1 = 0x02,
        Unknown2 = 0x04,
        Unknown3 = 0x08,
        SlaveBatteryOffline = 0x10,
        HighDischargeCurrent = 0x20,
        HighChargeCurrent = 0x40,
        HighCellTemperatureDifference = 0x80
    }
}
