/*
 * Maps a 16-bit inverter status code to a named state. It is not a flags type, so a code reads as
 * one state and is never split into bits. Codes below 0x1000 are operating states, and the rest
 * fall into blocks by their high byte. The 0x10 block holds grid, DC bus, battery, DSP and
 * parallel-unit faults, the 0x20 block communication, BMS and other alarms, and the 0xF0 block
 * surge and fan faults.
 */
namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// A code with no member, such as 0x0001, still casts to this type; Enum.IsDefined then returns
    /// false and ToString gives the bare number.
    /// </summary>
    public enum InverterstState : ushort
    {
        /// <summary>
        /// Zero, so a default or unread value shows as normal operation.
        /// </summary>
        NormalOperation = 0x0000,
        Waiting = 0x0002,
        Initialization = 0x0003,
        /// <summary>
        /// First member of the 0x10 block; its codes run with gaps, for example 0x103A jumps to
        /// 0x1040 and 0x1058 to 0x105B.
        /// </summary>
        ControlledOffGrid = 0x1004,
        GridOvervoltage = 0x1010,
        GridUndervoltage = 0x1011,
        GridOverfrequency = 0x1012,
        GridUnderfrequency = 0x1013,
        GridCountercurrent = 0x1014,
        NoPowerGrid = 0x1015,
        GridImbalance = 0x1016,
        GridFrequencyJitter = 0x1017,
        GridOvercurrent = 0x1018,
        GridCurrentTrackingFault = 0x1019,
        DCOvervoltage = 0x1020,
        DCBusOvervoltage = 0x1021,
        UnevenDCBusVoltage = 0x1022,
        DCBusUndervoltage = 0x1023,
        DCBusUnevenVoltage2 = 0x1024,
        DirectCurrentAPassingCurrent = 0x1025,
        DirectCurrentBPassingCurrent = 0x1026,
        DCInputDisturbance = 0x1027,
        DCReverseConnectionFault = 0x1028,
        PCMidpointGroundFault = 0x1029,
        PowerGridDisturbance = 0x1030,
        DSPInitializationFaultProtection = 0x1031,
        OverTemperatureProtection = 0x1032,
        GroundingProtectionPVInsulationFault = 0x1033,
        LeakageCurrentProtection01 = 0x1034,
        RelayFaultDetectionProtection = 0x1035,
        DSP_BCommunicationAnomaly = 0x1036,
        DCComponentIsTooLarge = 0x1037,
        UndervoltageFaultProtection12V = 0x1038,
        LeakageCurrentSelfTestProtection = 0x1039,
        UnderTemperatureProtection = 0x103A,
        ArcSelfTestProtection = 0x1040,
        ArcFaultProtection = 0x1041,
        DSPOnChipSRAMException = 0x1042,
        DSPOnChipFlashException = 0x1043,
        DSPOnChipPCPointerException = 0x1044,
        DSPCriticalRegisterException = 0x1045,
        GridDisturbance02 = 0x1046,
        GridCurrentSamplingAnomaly = 0x1047,
        IGBTOvercurrent = 0x1048,
        /// <summary>
        /// 0x1050 to 0x105B mix grid-side, battery, LLC, bypass and DSP self-test faults.
        /// </summary>
        GridSideInstantaneousOvercurrent = 0x1050,
        BatteryOvervoltageHardwareFault = 0x1051,
        LLCHardwareOvercurrent = 0x1052,
        BatteryOvervoltageDetection = 0x1053,
        BatteryUndervoltageDetection = 0x1054,
        BatteryNotConnected = 0x1055,
        BypassOvervoltageFault = 0x1056,
        BypassOverloadFault = 0x1057,
        DSPSelfTestException = 0x1058,
        DSPDetectsBatteryOvercurrent = 0x105B,
        /// <summary>
        /// 0x1060 to 0x106A name synchronisation, addressing and heartbeat faults between parallel
        /// units.
        /// </summary>
        AbnormalLossOfSlaveSynchronizationSignal = 0x1060,
        HostSynchronizationSignalLossException = 0x1061,
        SlaveSynchronizationSignalPeriodException = 0x1062,
        HostSynchronizationSignalCycleException = 0x1063,
        PhysicalAddressConflict = 0x1064,
        HeartbeatLoss = 0x1065,
        DCANRegisterException = 0x1066,
        MultipleHostError = 0x1067,
        SlaveMasterOnGridOffGridModesNotSynchronized = 0x1068,
        HostOffGridSlaveVoltageNotSynchronized = 0x1069,
        OtherMachinesHaveMalfunctioned = 0x106A,
        /// <summary>
        /// 0x1070 to 0x1078 cover battery, bus and off-grid transition faults.
        /// </summary>
        BatteryOvervoltageHardwareFailure02 = 0x1070,
        BatteryOvercurrentHardwareFailure = 0x1071,
        OffGridBackupUndervoltageFault = 0x1072,
        BusMidpointOvercurrentHardwareFailure = 0x1073,
        BatteryStartupFailureFailure = 0x1074,
        DC3WayAverageOvercurrent = 0x1075,
        DC4ChannelAverageOvercurrent = 0x1076,
        SoftStartTimeoutFault = 0x1077,
        GridToOffGridTimeoutFault = 0x1078,
        /// <summary>
        /// Start of the 0x20 block.
        /// </summary>
        FailSafe = 0x2010,
        MeterCommunicationFailure = 0x2011,
        BatteryCommunicationFailure = 0x2012,
        DSPCommunicationFailure = 0x2014,
        BMSWarningFailure = 0x2015,
        InconsistentBatterySelection = 0x2016,
        Alarm2BMS = 0x2017,
        DRMConnectionFailed = 0x2018,
        MeterSelectionAnomaly = 0x2019,
        LeadAcidBatteryAmbientTemperatureHigh = 0x2020,
        LeadAcidBatteryAmbientTemperatureLow = 0x2021,
        GridConnectedBackupOverload = 0x2030,
        EPMHardLimitProtection = 0x2040,
        AFCIBoardCommunicationAnomaly = 0x2041,
        AFCIBoardCtModuleHardwareAbnormality = 0x2042,
        G100OvercurrentProtection = 0x2043,
        MultiHostSettingsException = 0x2044,
        BatteryUndervoltageFaultProtection = 0x2048,
        /// <summary>
        /// Start of the 0xF0 block; 0xF011 and 0xF015 are fan faults.
        /// </summary>
        GridSurge = 0xF010,
        InternalFanFailure = 0xF011,
        ExternalFanFailure = 0xF015
    }
}
