using System;

namespace Quanotia.Contracts.Batteries.PylonLV
{
    /// <summary>
    /// Bit flags in one byte. The two low bits are not used.
    /// </summary>
    [Flags]
    public enum PylonChargeStatus : byte
    {
        Unused1 = 0x01,
        Unused2 = 0x02,
        BalanceChargeRequest = 0x04,
        FullChargeRequest = 0x08,
        ChargeRequestNoBMS = 0x10,
        ChargeRequestMandatory = 0x20,
        DischargeEnabled = 0x40,
        ChargeEnabled = 0x80
    }

    /// <summary>
    /// This is the status of packs 1 to 8.
    /// It includes the voltage summary, over and under voltage
    /// summary, and all over current conditions.
    /// </summary>
    [Flags]
    public enum PylonPackStatus1 : byte
    {
        /// <summary>
        /// Bit 0x02 has no member.
        /// </summary>
        None = 0x00,
        OverVoltage = 0x01,
        CellLowerLimitVoltage = 0x04,
        ChargeOvercurrent = 0x08,
        DischargeOvercurrent = 0x10,
        DischargeTempProtection = 0x20,
        ChargeTempProtection = 0x40,
        UnderVoltage = 0x80,
        /// <summary>
        /// Alias for UnderVoltage: both are 0x80, so ToString may show either name.
        /// </summary>
        PackUnderVoltage = UnderVoltage
    }

    /// <summary>
    /// This is the status of packs 1 to 8 (really 1 or 2 in LV). If bit is 0, communications is normal.
    /// It has no information in the EU manual!
    /// </summary>
    [Flags]
    public enum PylonPackStatus2 : byte
    {
        None = 0x00,
        PreFET = 0x01,
        CFET = 0x02,
        DFET = 0x04,
        UsePackPower = 0x08,
    }

    /// <summary>
    /// This is the status of packs 1 to 8. It has no information in the EU manual!
    /// </summary>
    [Flags]
    public enum PylonPackStatus3 : byte
    {
        None = 0x00,
        Buzzer = 0x01,
        FullyCharged = 0x02,
        StartupHeater = 0x04,
        EffDischargeCurrent = 0x08,
        EffChargeCurrent = 0x10
    }

    /// <summary>
    /// This is the status of packs 1 to 8. Indicates which cells
    /// have balance going. 
    /// </summary>
    [Flags]
    public enum PylonPackStatus4 : byte
    {
        None = 0x00,
        CheckCell1 = 0x01,
        CheckCell2 = 0x02,
        CheckCell3 = 0x04,
        CheckCell4 = 0x08,
        CheckCell5 = 0x10,
        CheckCell6 = 0x20,
        CheckCell7 = 0x40,
        CheckCell8 = 0x80
    }

    /// <summary>
    /// This is the status of packs 1 to 8. Indicates which cells
    /// have balance going.
    /// </summary>
    [Flags]
    public enum PylonPackStatus5 : byte
    {
        None = 0x00,
        CheckCell9 = 0x01,
        CheckCell10 = 0x02,
        CheckCell11 = 0x04,
        CheckCell12 = 0x08,
        CheckCell13 = 0x10,
        CheckCell14 = 0x20,
        CheckCell15 = 0x40,
        CheckCell16 = 0x80
    }

    /// <summary>
    /// This is the general purpose alarm byte that indicates whether
    /// a voltage over or under exception has occured.
    /// </summary>
    public enum PylonAlarmState : byte
    {
        /// <summary>
        /// Not a flags enum. A byte holds exactly one of these values.
        /// </summary>
        Normal = 0,
        BelowLimit = 1,
        AboveLimit = 2,
        OtherError = 0xf0
    }

    public enum PylonUserDefined : byte
    {
        LessThan65Ah = 0x02,
        MoreThan65Ah = 0x04
    }

    /// <summary>
    /// The 3.5 protocol command is listed first, out of numeric order. The values are the
    /// protocol's command bytes.
    /// </summary>
    public enum PylonCommandId : byte
    {
        //
        // Version 3.5 Series Protocol additions
        //
        P95TurnOff = 0x95,

        P42GetRunningInfo = 0x42,               
        P44GetAlarms = 0x44,                    
        P47GetSystemParams = 0x47,              
        P4FGetCommsProtocol = 0x4f,             
        P51GetManufacturerInfo = 0x51,          
        P92GetManagementInfo = 0x92,            
        P93GetSerialNumber = 0x93,                              
        P96GetSoftwareVersion = 0x96,

        // Firmware update via 485.
        PA1FirmwareSetSize = 0xA1,              //161
        /// <summary>
        /// The trailing numbers are the same values in decimal, for example 0xA2 is 162.
        /// </summary>
        PA2FirmwareTransferBlock = 0xA2,        //162
        PA3FirmwareSendCRC = 0xA3,              //163
        PA4FirmwareTriggerUpdate = 0xA4,        //164
        PA5FirmwareGetStatus = 0xA5,            //165
    }

    /// <summary>
    /// Codes returned by the battery for a command. 0x00 means normal.
    /// </summary>
    public enum PylonCommandIdReturn : byte
    {
        Normal = 0x00,
        VersionErr = 0x01,                                      
        ChkSumErr = 0x02,                                       
        LCHKSUMErr = 0x03,                                      
        CID2Inv = 0x04,                                         
        CmdFormatErr = 0x05,
        DataInv = 0x06,
        ADRErr = 0x90,                                          
        CommErr = 0x91                                          
    }

    [Flags]
    public enum PylonInfoFlagState : byte
    {
        /// <summary>
        /// AllUnread is UnreadAlarm plus UnreadSwitch, 0x01 | 0x10 = 0x11.
        /// </summary>
        Normal = 0x0,
        UnreadAlarm = 0x01,
        UnreadSwitch = 0x10,
        AllUnread = 0x11
    }

    public static class PylonCommandResponseByteCount
    {
        // Minimum base length of information needed to form a command
        public const uint BaseMessage = 2 + 2 + 2 + 12;

        // Response command IDs
        public const uint P42GetRunningInfo2000 = BaseMessage + 110;
        /// <summary>
        /// Each response length is BaseMessage (2 + 2 + 2 + 12 = 18) plus the payload, for example
        /// 18 + 122 = 140.
        /// </summary>
        public const uint P42GetRunningInfo3000 = BaseMessage + 122;
        public const uint P42GetRunningInfo5000 = BaseMessage + 126;
        public const uint P44GetAlarms = BaseMessage + 64;
        public const uint P44GetAlarmsC = BaseMessage + 66;
        public const uint P44GetAlarms5000 = BaseMessage + 68;
        public const uint P47GetSystemParams = BaseMessage + 50;
        /// <summary>
        /// A response with no payload is just BaseMessage, 18 bytes.
        /// </summary>
        public const uint P4FGetCommsProtocol = BaseMessage + 0;
        public const uint P51GetManufacturerInfo = BaseMessage + 64;
        public const uint P92GetManagementInfo = BaseMessage + 20;
        public const uint P93GetSerialNumber = BaseMessage + 34;
        public const uint P96GetSoftwareVersion = BaseMessage + 12;
        public const uint PA1FirmwareSetSize = BaseMessage + 6;
        public const uint PA2FirmwareTransferBlock = BaseMessage + 2;
        public const uint PA3FirmwareSendCRC = BaseMessage + 2;
        public const uint PA4FirmwareTriggerUpdate = BaseMessage + 2;
        public const uint PA5FirmwareGetStatus = BaseMessage + 2;
    }
}
