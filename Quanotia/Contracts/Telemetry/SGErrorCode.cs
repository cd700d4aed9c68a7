using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// A 32-bit bit field. Each code is one bit and several can be set at once.
    /// </summary>
    [Flags]
    public enum SGErrorCode : uint
    {
        /// <summary>
        /// NoError is 0. Testing it with HasFlag is always true, so compare the whole value to zero
        /// instead.
        /// </summary>
        NoError = 0x00000000,
        GridOverVoltage = 0x00000001,
        GridUnderVoltage = 0x00000002,// 2
        GridMissing = 0x00000004,// 4
        GridOverFreq = 0x00000008,// 8
        GridUnderFreq = 0x00000010,// 16
        PVOverVoltage = 0x00000020,// 32
        PVInsulationAbnormal = 0x00000040,// 64
        LeakageCurrentAbnormal = 0x00000080,// 128
        GridVoltageHigherThanBus = 0x00000100,// 256
        ControlPowerLow = 0x00000200,// 512
        UnknownRegulationCode = 0x00000400,// 1024
        PowerHardLimitExceeded = 0x00000800,// 2048
        AnyPhasePVIFailure = 0x00001000,// 4096
        Reserved = 0x00002000,// 8192
        ArcFaultDetection = 0x00004000,// 16384
        GFCI = 0x00008000,// 32768
        OutputDCOverCurrent = 0x00010000,// 65536
        InverterRelayAbnormal = 0x00020000,// 131072
        /// <summary>
        /// DRM0Active is bit 18, value 262144.
        /// </summary>
        DRM0Active = 0x00040000,// 0x00040000,         //active check AS4777.2
        /// <summary>
        /// Bit 19, value 524288.
        /// </summary>
        InverterOverTemperature = 0x00080000,// 0x00080000,         //inverter over temperature check AS4777.2
        /// <summary>
        /// Bit 20, value 1048576.
        /// </summary>
        GFCIDetectorFault = 0x00100000,// GFCI detector fault check AS4777.2
        PVStringReverse = 0x00200000,// PV string reverce check AS4777.2
        SystemTypeError = 0x00400000,// 4194304, system type error check AS4777.2
        FanLock = 0x00800000,// 8388608, fan lock check AS4777.2
        BusUnderVoltage = 0x01000000,// 16777216, bus under voltage error check AS4777.2
        BusOverVoltage = 0x02000000,// 33554432, bus over voltage error check AS4777.2
        InternalCommunicationError = 0x04000000,// 67108864, internal communication error check AS4777.2
        FirmwareIncompatability = 0x08000000,// 134217728, firmware incompatability check AS4777.2
        EEPROMError = 0x10000000,// 268435456, inverter EEPROM error check AS4777.2
        ConsistentWarning = 0x20000000,// 536870912, consistent warring
        InverterAbnormal = 0x40000000,// 1073741824, inverter abnormal 
        /// <summary>
        /// 0x80000000 fits only because the enum is uint. A signed type would overflow.
        /// </summary>
        BoostAbnormal = 0x80000000// 2147483648, boost abnormal
    }
}
