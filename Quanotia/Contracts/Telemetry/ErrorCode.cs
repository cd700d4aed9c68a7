/*
 * Defines the integer codes the program attaches to telemetry reports, as an int-backed enum with
 * every value set explicitly. Despite the type name, many members record successes, progress or
 * attempts rather than failures, such as ModbusReadSuccess, OTAUpdateStarted or
 * PylonHVAttemptingSoftwake. Values fall in three contiguous runs with no gaps inside each: 0 to
 * 191, 4998 to 5171, and 6000 to 6218 for the PRO_ prefixed names. Because each number is pinned,
 * moving lines around changes nothing, but renumbering a member or reusing a number changes what
 * an already stored or transmitted integer decodes to. A few members carry attributes that
 * reflection can read: DescriptionAttribute, ObsoleteAttribute and ValidAsConversionError.
 */
using System;
using System.ComponentModel;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// This needs to be kept in sync with Quanotia.EMS.Drivers\Quanotia.Contracts\Telemetry\ErrorCode.cs
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Zero is the default of any ErrorCode field, array slot or default(ErrorCode), so a code
        /// that is never assigned reads as GeneralError; for example new ErrorCode[3] holds three
        /// GeneralError entries. Moving another meaning onto 0 would make every unset code report
        /// as that meaning instead.
        /// </summary>
        GeneralError = 0,

        // Configuration
        ConfigurationMismatch = 1,
        /// <summary>
        /// Values 2, 3 and 4 separate where settings extraction failed: from the twin collection,
        /// from desired JSON or from reported JSON. The reported-from-twin case sits much later at
        /// 32, so grouping by value does not follow grouping by topic.
        /// </summary>
        UnableToExtractSettingsFromTwinCollection = 2,
        UnableToExtractDesiredSettingsFromJson = 3,
        UnableToExtractReportedSettingsFromJson = 4,

        // Inverter
        TimedOutWaitingForNextRoundOfTelemetry = 5,
        /// <summary>
        /// The inverter manager task has three codes spread across the list, 6 for failure, 25 for
        /// timeout and 28 for an open port failure; the frame read likewise has 8, 26 and 27.
        /// ToString and Enum.Parse work on the identifier text exactly as spelled, so renaming a
        /// member changes the string form of its value while the number still decodes.
        /// </summary>
        InveterManagerTaskFailed = 6,
        InverterManagmentServiceProcessorFailedFlushing = 7,
        TryGetFrameAsyncFailed = 8,
        ErrorRetrievingTelemetry = 9,
        FailedToApplyInverterSafetyCountry = 10,
        FailedToApplyInverterShadowScanChange = 11,
        FailedToApplySiteExportLimitPower = 12,
        FailedToApplyDoesSiteRequireExportLimit = 13,

        // Batteries
        BatteryCabintetComms = 14,
        /// <summary>
        /// A heading comment marks where a topic begins, not where it ends: from 15 onward this run
        /// under the battery heading mixes power factor, export limit, twin upload, firmware update
        /// and schedule codes.
        /// </summary>
        FailedToApplyPowerFactor = 15,
        /// <summary>
        /// Request-side codes pair with apply-side codes defined earlier: site export limit 16 with
        /// 12, power factor 17 with 15, shadow scan 18 with 11, and safety country 19 with 10.
        /// </summary>
        IssueWithSiteExportLimitRequest = 16,
        IssueWithPowerFactorRequest = 17,
        IssueWithShadowScanChangeRequest = 18,
        IssueWithSafetyCountryChangeRequest = 19,
        TestError = 20,
        TwinWithNoSettings = 21,
        FailedToSaveAggregates = 22,
        MissingAggregateTelemetry = 23,
        PylonChargeRequest = 24,
        InverterManagerTaskTimeout = 25,
        TryGetFrameAsyncOpenPortFailed = 26,
        TryGetFrameAsyncFailedTimeout = 27,
        InveterManagerTaskOpenPortFailed = 28,
        PylonOpenPortFailed = 29,
        UnknownVoltageForSafetyCountry = 30,
        PCA9534Comms = 31,
        UnableToExtractReportedSettingsFromTwin = 32,
        /// <summary>
        /// The 10 and 1 in these names are part of the identifiers only; no threshold value is
        /// stored in the enum itself.
        /// </summary>
        NumberOfBatteriesChanged10Times = 33,
        BatteryCommsFailuresAbove10Percent = 34,
        BatteryCommsWithExtraBytesAbove10Percent = 35,
        BatteryCommsExtraBytesAbove1Percent = 36,
        /// <summary>
        /// Codes 37 to 40 share the IoTHubDesiredUploadFailed prefix, so a prefix match on that
        /// text selects exactly these four.
        /// </summary>
        IoTHubDesiredUploadFailedNoTwin = 37,
        IoTHubDesiredUploadFailedNoTwinDesired = 38,
        IoTHubDesiredUploadFailedCannotExtractDesired = 39,
        IoTHubDesiredUploadFailedUploadedNotEqualToWhatInCloud = 40,
        /// <summary>
        /// Only NoBatteries, MissingBatteries and ExtraBatteries carry DescriptionAttribute.
        /// Reading that attribute through reflection or TypeDescriptor on any other member finds
        /// none, so a caller that wants display text gets nothing from the attribute for the other
        /// codes.
        /// </summary>
        [Description("No Batteries Detected")]
        NoBatteries = 41,
        [Description("Missing Batteries")]
        MissingBatteries = 42,
        [Description("Extra Batteries")]
        ExtraBatteries = 43,
        FailedToSaveSettingViaDirectMessage = 44,
        /// <summary>
        /// Firmware update codes are spread over several runs rather than one block: 45 to 50 here,
        /// then 68 to 70, 81 and 82, and 103 to 109.
        /// </summary>
        DetectedAlreadyUpdatedFirmware = 45,
        SystemIsNotReadyForUpdate = 46,
        InverterVersionOutOfSyncAfterUpdate = 47,
        FirmwareUpdateCannotReadVersionAfterUpdate = 48,
        FirmwareUpdateUnexpectedFailure = 49,
        FirmwareUpdateTokenAlreadyUsed = 50,
        IssueWithBackupStartDelayMinutesRequest = 51,
        FailedToApplyBackupStartDelayMinutesRequest = 52,
        IssueWithBattOfflineSOCUnderMinRequest = 53,
        FailedToApplyBattOfflineSOCUnderMin = 54,
        /// <summary>
        /// Here the apply failure 55 comes before its request issue 56, the reverse of the
        /// neighbouring pairs 51 and 52, 53 and 54, and 57 and 58, so a pair's order cannot be
        /// inferred from whether its number is odd or even.
        /// </summary>
        FailedToApplyMagicSetting = 55,
        IssueWithMagicSettingRequest = 56,
        IssueWithRecoverTimeEERequest = 57,
        FailedToApplyRecoverTimeEE = 58,

        // Telemetry overrides
        UnknownDirectMethod = 59,
        FailedToOverrideTelemetry = 60,
        FailedToSaveTeletryOverrides = 61,
        /// <summary>
        /// The battery command and Pylon shutdown queues each have an empty-data case and a general
        /// case: 62 and 63 for battery commands, 64 and 65 for shutdown commands.
        /// </summary>
        FailedToQueueBatteryCommandViaDirectMessageEmptyData = 62,
        FailedToQueueBatteryCommandViaDirectMessage = 63,
        FailedToQueuePylonShutdownCommandViaDirectMessageEmptyData = 64,
        FailedToQueuePylonShutdownCommandViaDirectMessage = 65,
        FailedToReadDesiredFromFullTwin = 66,

        // ROSS specific errors
        Ross1Error = 67,
        /// <summary>
        /// Codes from 69 onward follow without a heading, so the comments above no longer describe
        /// their topic.
        /// </summary>
        Ross1BatteryError = 68,

        InvalidTimeZoneFormat = 69,
        HasLocalScheduleButTimeZoneNotConfigured = 70,
        CustomBatteryNotSupported = 71,
        UnknownBatteryManufacturer = 72,

        /// <summary>
        /// Relay read and write failures sit together at 73 and 74.
        /// </summary>
        FailedToWriteRelay = 73,
        FailedToReadRelay = 74,
        InvalidScheduleConfiguration = 75,

        ParallelBatteryVoltageSpreadOverThreshold = 76,

        ServiceHasNotRunForALongTime = 77,
        RiskyActionHasNotFinishedYet = 78,
        ServiceHasNotFinishedYet = 79,
        BatteryShutdownFailed = 80,

        FirmwareUpdateBlockedUntilInverterCommsEstablished = 81,
        FirmwareUpdateFailedInvalidVersionForHardwareConfig = 82,

        DetectedBrokenOrInvalidDred = 83,

        /// <summary>
        /// Power mode follows the same request-then-apply pairing as earlier settings: 84 for the
        /// request issue, 85 for the apply failure.
        /// </summary>
        IssueWithPowerModeRequest = 84,
        FailedToApplyPowerMode = 85,

        BatteryCommsTooOld = 86,

        /// <summary>
        /// ObsoleteAttribute makes each reference to this name in code raise a warning, but the
        /// value 87 stays defined. An incoming 87 still casts to
        /// PlateRatingLowerThanBatteriesSuggest and prints that name; deleting the member would
        /// instead leave 87 printing as the bare number.
        /// </summary>
        [Obsolete("Not reported by ROSSes >2.13")]
        PlateRatingLowerThanBatteriesSuggest = 87,

        // This is put onto IOT Hub, as de bug telemetry
        PylonLVFailedToDecode = 88,

        // Use the specific error codes where possible instead of the general error code.
        ErrorHandlingDirectMethod = 89,
        InappropriateUsageOfGeneralErrorCode = 90,
        IssueWithArbitrarySetting = 91,

        TelemetryNotSentClientNotInitialised = 92,
        GridSellandGridBuyAreZero = 93,

        /// <summary>
        /// The running-total threshold family continues at 166 and 167 for battery charge and
        /// discharge. The matching zero-total checks sit at 93 for grid sell and buy and at 164 and
        /// 165 for battery charge and discharge.
        /// </summary>
        PvRunningTotalIsTooHighAndExceedsThreshold = 94,
        TotalLoadRunningTotalIsTooHighAndExceedsThreshold = 95,
        TotalGridRunningTotalIsTooHighAndExceedsThreshold = 96,

        InvalidBatteriesDetected = 97,
        UnsupportedInverterHardware = 98,

        UnknownTelemetryBandType = 99, // The telemetry type in FrameResponse is neither band zero nor band one
        FailedToReadInverterBand = 100, // Reading the inverter band threw an exception
        FailedToReadInverterFallbackBand = 101, // Reading the inverter fallback band threw an exception

        InverterCommsFailedForHardwareConfig = 102, // An inverter was expected for the hardware config but the connection failed
        /// <summary>
        /// A single flash attempt failing has its own code, 103, separate from every attempt
        /// failing, 104, so one update can report 103 several times before a 104.
        /// </summary>
        FirmwareUpdateFlashAttemptFailed = 103,
        FirmwareUpdateAllFlashAttemptsFailed = 104,
        FirmwareUpdateLeftoverBytesFoundInPostflight = 105,
        FirmwareUpdateFailedToFindFirmware = 106,
        FirmwareUpdateUnableToReestablishComms = 107,
        FirmwareUpdateNoMatchingFirmwareFound = 108,
        FirmwareUpdateEncounteredGoodweBug = 109,
        /// <summary>
        /// LostBatteries at 110 sits apart from the other battery count codes 41, 42, 43 and 97.
        /// </summary>
        LostBatteries = 110,

        NetworkContextUpdateTimedOut = 111,
        NetworkContextUpdateEncounteredError = 112,
        NetworkContextUpdateFinishedAfterTimeout = 113,

        /// <summary>
        /// The PylonHV family spans 114 to 118, 127 to 133, 146, 148 to 150, and 170 to 171, with
        /// the LV counterparts at 88, 145 and 147.
        /// </summary>
        PylonHVFoundExtraBytesInBuffer = 114,
        PylonHVReadError = 115,

        PylonHVFailedSoftwake = 116,
        PylonHVFailedShutdown = 117,
        PylonHVAnomalousBandData = 118,

        FanControllerConfigMismatch = 119,

        ManagedInverterSettingInvalidFormat = 120,
        ManagedInverterSettingDuplicate = 121,
        ManagedInverterSettingInvalidTargetRegister = 122,
        ManagedInverterSettingFailedToProcess = 123,

        BatteryHardwareStartupAttemptsExceeded = 124,

        BluetoothReadError = 125,
        BluetoothWriteError = 126,


        /// <summary>
        /// Attempt codes such as 127, 128, 149 and 170 record that an action started, while 116,
        /// 117, 150 and 171 record failures of those actions, so one action can yield an attempt
        /// code followed by a failure code.
        /// </summary>
        PylonHVAttemptingSoftwake = 127,
        PylonHVAttemptingHardwake = 128,

        PylonHVFirmwareUpdateFailure = 129,

        PylonHVFirmwareUpdateRejected = 130,
        PylonHVFirmwareUpdateSlaveUpdateFailed = 131,
        PylonHVFirmwareUpdateSlaveTransmitFailed = 132,
        PylonHVFirmwareUpdateStateReadFailed = 133,

        /// <summary>
        /// The three battery firmware update codes 134 to 136 differ from the PylonHV firmware
        /// codes at 129 to 133.
        /// </summary>
        BatteryUpdateMissingParameters = 134, // No battery specific parameters
        BatteryDoesNotSupportFirmwareUpdate = 135, // Battery does not support firmware update
        BatteryUpdateFirmwareNotFound = 136,    // No firmware available when running the update command

        ArbitrarySettingFailedToDecodeFromDesired = 137,
        ArbitrarySettingFailedToApply = 138,

        /// <summary>
        /// Serial port read and write threads each have an error and a canceled code, 141 and 142
        /// for reads, 143 and 144 for writes.
        /// </summary>
        SerialPortMoreThanTenPercentOfBytesUnused = 139,
        SerialPortNoResponseToWrites = 140,
        SerialPortProcessorReadThreadError = 141,
        SerialPortProcessorReadThreadCanceled = 142,
        SerialPortProcessorWriteThreadError = 143,
        SerialPortProcessorWriteThreadCanceled = 144,

        /// <summary>
        /// LV and HV pairs sit side by side: malformed responses at 145 and 146, and response
        /// timeouts at 147 and 148.
        /// </summary>
        PylonLVMalformedResponse = 145,
        PylonHVMalformedResponse = 146,

        PylonLVTimeoutWaitingForResponse = 147,
        PylonHVTimeoutWaitingForResponse = 148,

        PylonHVAttemptingChargeCommand = 149,
        PylonHVFailedChargeCommand = 150,
        BatterySoCOutsideAcceptableRange = 151,

        BatteryOverridesActive = 152,

        BMSProcessorDisabled = 153,

        BluetoothStartError = 154,
        BluetoothStopError = 155,

        BluetoothAdvertisingFailed = 156,

        /// <summary>
        /// Codes 157 to 160 cover the IoT client's device twin, event send, reported update and
        /// blob update.
        /// </summary>
        IotClientDeviceTwinError = 157,
        IotClientFailedToSendEvent = 158,
        IotClientUpdateReportedFailed = 159,
        IotClientBlobUpdateFailed = 160,

        FailedToConvertGridTieVersion = 161,
        /// <summary>
        /// ValidAsConversionError is applied with no arguments, and only to 162, 186, 187, 188 and
        /// 189, so reflection that filters members by this attribute returns exactly these five.
        /// </summary>
        [ValidAsConversionError]
        MissingInverterFirmwareVersion = 162,
        /// <summary>
        /// GridTieConversion at 163 and FailedToConvertGridTieVersion at 161 carry no such
        /// attribute, unlike MissingInverterFirmwareVersion at 162 between them.
        /// </summary>
        GridTieConversion = 163,

        BatteryChargeTotalIsZero = 164,
        BatteryDischargeTotalIsZero = 165,

        TotalBatteryChargeRunningTotalIsTooHighAndExceedsThreshold = 166,
        TotalBatteryDischargeRunningTotalIsTooHighAndExceedsThreshold = 167,

        MissingGridReferenceCT = 168,
        IssueWithAS4777SiteExportLimits = 169,
        PylonHVAttemptingDischargeCommand = 170,
        PylonHVFailedDischargeCommand = 171,

        ArbitraryReaderFailedToDecodeFromDesired = 172,
        ArbitraryReaderFailedToApply = 173,

        SmartLoadControlFailedToDecodeFromDesired = 174,
        SmartLoadControlMissingSomeRequiredFields = 175,
        SmartLoadControlFailedDuringExecution = 176,

        /// <summary>
        /// ConstraintStarted and ConstraintEnded share their names with PRO_ConstraintStarted and
        /// PRO_ConstraintEnded at 6195 and 6196, so no fixed offset links the first run to the PRO_
        /// run.
        /// </summary>
        ConstraintStarted = 177,
        ConstraintEnded = 178,

        /// <summary>
        /// The units are part of each name: import, export, charge, discharge and network export
        /// end in W, while the two generation limits end in VA.
        /// </summary>
        MaxSiteImportPowerWChanged = 179,
        MaxSiteExportPowerWChanged = 180,
        MaxChargePowerWChanged = 181,
        MaxDischargePowerWChanged = 182,
        MaxSiteGenerationPowerVAChanged = 183,
        MaxNetworkExportPowerWChanged = 184,
        MaxNetworkGenerationPowerVAChanged = 185,

        [ValidAsConversionError]
        MissingModelName = 186,
        [ValidAsConversionError]
        MissingBatchReferenceDataItem = 187,
        //From ERS
        [ValidAsConversionError]
        ESGConversion = 188,
        /// <summary>
        /// The attribute applies to this member as well as to 188 above it; an attribute binds to
        /// the next member only, so each marked member needs its own.
        /// </summary>
        [ValidAsConversionError]
        UnknownHardwareFirmwareConfiguration = 189,

        // General battery issue
        BatteryAlarm = 190,
        /// <summary>
        /// The first run ends at 191, and 192 to 4997 are unused, so a code appended to this run
        /// takes 192 without reaching 4998.
        /// </summary>
        BalanceChargeFailedToFixCellImbalance = 191,


        //Make sure ALL these codes are set in the Main ASN into iothub
        //
        //!!!KEEP Consistent with ASN and PSN!!!
        MissingErrorNumber = 4998,
        /// <summary>
        /// The second run starts at 4998 and stays contiguous from there to 5171.
        /// </summary>
        OutOfRangeErrorNumber = 4999,
        /// <summary>
        /// Entries 5000 to 5051 match their PRO_ twins exactly 1000 higher; for example, AllStarted
        /// 5001 pairs with PRO_AllStarted 6001, and I2CDriverInstallFailed 5051 with
        /// PRO_I2CDriverInstallFailed 6051.
        /// </summary>
        Unknown = 5000,
        AllStarted = 5001,
        ProcessingDesired = 5002,
        ProcessedDesired = 5003,
        StoredSettingsInvalid = 5004,
        NoStoredSettings = 5005,
        DesiredMissingVersion = 5006,
        DesiredGoodEmsSetting = 5007,
        DesiredBadEmsSetting = 5008,
        DesiredUnknownEmsSetting = 5009,
        DesiredGoodEmsFirmware = 5010,
        DesiredBadEmsFirmware = 5011,
        AzureDPSRegistrationFailed = 5012,
        AzureDPSRegistrationCouldNotSave = 5013,
        AzureDPSRegistrationSuccess = 5014,
        AzureDPSRegistrationSaved = 5015,
        AzureMessageConfirmationSuccess = 5016,
        AzureMessageConfirmationFailed = 5017,
        AzureMessageSendSuccess = 5018,
        AzureMessageSendFailed = 5019,
        AzureDirectCommandReceived = 5020,
        AzureDirectCommandReceivedNoBody = 5021,
        AzureDirectCommandInvalidPayload = 5022,
        AzureDirectCommandFinished = 5023,
        AzureTwinFullReceived = 5024,
        AzureTwinFullInvalid = 5025,
        AzureTwinFullMissingReported = 5026,
        AzureTwinFullReportedCouldNotAlloc = 5027,
        AzureTwinFullReportedCouldNotSend = 5028,
        AzureTwinPatchReceived = 5029,
        AzureTwinUnknownReceived = 5030,
        AzureReportedSuccessfulUpload = 5031,
        AzureReportedFailedUpload = 5032,
        AzureDeveloperError = 5033,
        ReportedTraceMismatch = 5034,
        ReportedCouldNotAllocPatch = 5035,
        ReportedSuccessful = 5036,
        ReportedFailed = 5037,
        ReportedTimedOut = 5038,
        ReportedDuplicateRequest = 5039,
        ReportedFullSyncTimedOut = 5040,
        ReportedInverterUnknownAddress = 5041,
        ReportedInverterBadSourceSize = 5042,
        ReportedInverterNoDataAvailable = 5043,
        DesiredInverterEntryBadType = 5044,
        DesiredInverterNodeWrongType = 5045,
        DesiredValidInverterSerialNodeWrongType = 5046,
        SkippedEmptyTelemetry = 5047,
        PushedTelemetryOutOfBacklog = 5048,
        BLEStartAdvertising = 5049,
        BLEStopAdvertising = 5050,
        I2CDriverInstallFailed = 5051,
        /// <summary>
        /// The four IoExpanderpca9536 codes 5052 to 5055 have no PRO_ twin, so the offset shrinks
        /// after them. InverterSettingsUnknownKey is 5056, but PRO_InverterSettingsUnknownKey is
        /// 6052, a gap of 996.
        /// </summary>
        IoExpanderpca9536ConfigIOsetup = 5052,
        IoExpanderpca9536ConfigPolarity = 5053,
        IoExpanderpca9536FailedSetOutputs = 5054,
        IoExpanderpca9536FailedToReadInput = 5055,
        InverterSettingsUnknownKey = 5056,
        InverterSettingsIllegalValue = 5057,
        InverterSettingsNoGroup = 5058,
        InverterSettingsBadSourceSize = 5059,
        InverterSettingsNoDataAvailable = 5060,
        InverterSettingsRequestImpossible = 5061,
        InverterSettingsRequestGenerated = 5062,
        InverterSettingsRequestBufferFull = 5063,
        InverterUnknownAddress = 5064,
        InverterBadSourceSize = 5065,
        InverterNoDataAvailable = 5066,
        ModbusReadNoResponse = 5067,
        /// <summary>
        /// ModbusReadSuccess 5068 pairs with PRO_ModbusReadSuccess 6064 by name, not by adding
        /// 1000.
        /// </summary>
        ModbusReadSuccess = 5068,
        ModbusReadResponseWrongSize = 5069,
        ModbusReadErrorResponse = 5070,
        ModbusReadUnknownResponse = 5071,
        ModbusWriteSettingIllegalLength = 5072,
        ModbusWriteWroteUnhandledRegister = 5073,
        ModbusWriteWroteButNoInverter = 5074,
        ModbusWriteNoResponse = 5075,
        ModbusWriteSuccess = 5076,
        ModbusWriteFailed = 5077,
        ModbusWriteUnknownResponse = 5078,
        TimeSyncedFromInverter = 5079,
        TimeSyncedToInverter = 5080,
        CapturedInverterSerial = 5081,
        CapturedInverterSerialChanged = 5082,
        CannotInitEth = 5083,
        BeginRollback = 5084,
        /// <summary>
        /// BeginTestmode has no PRO_ twin. BeginUpdate 5086 pairs with PRO_BeginUpdate 6081, so the
        /// gap here is 995.
        /// </summary>
        BeginTestmode = 5085,
        BeginUpdate = 5086,
        FactoryRollbackFailed = 5087,
        FactoryRollbackStarting = 5088,
        OTADevError = 5089,
        OTAUpdateDownloadFailed = 5090,
        OTAUpdateDownloadSuccess = 5091,
        OTAUpdateFailedPostCheck = 5092,
        OTAUpdateStarted = 5093,
        OTAUpdateSuccessPostCheck = 5094,
        OTAWaitingForCloudBeforeSignoff = 5095,
        InverterSyncNoExpectedSN = 5096,
        InverterSyncNoCurrentSN = 5097,
        InverterSyncMismatchSN = 5098,
        DevError = 5099,
        SNTPStarted = 5100,
        SNTPTimeSynced = 5101,
        SNTPUnknownEvent = 5102,
        /// <summary>
        /// EnteringProdTestMode has no PRO_ twin. The next entry, OTAProgressUpdate 5104, lines up
        /// by position with PRO_OTAProgressReport 6098 under a different name.
        /// </summary>
        EnteringProdTestMode = 5103,
        OTAProgressUpdate = 5104,
        EventQueueFull = 5105,
        AzureRequestingFullDeviceTwinFromPatch = 5106,
        AzureRequestingFullDeviceTwinFromReq = 5107,
        TelemetryBandExpired = 5108,
        AzureDirectCommandAlive = 5109,
        AzureDirectCommandBleAdvertise = 5110,
        AzureDirectCommandDPSOverride = 5111,
        AzureDirectCommandEMSFactoryReset = 5112,
        AzureDirectCommandEMSReboot = 5113,
        AzureDirectCommandInverterClearEnergyHistory = 5114,
        AzureDirectCommandInverterFactoryReset = 5115,
        AzureDirectCommandInverterPowerFactorTest = 5116,
        AzureDirectCommandInverterReactivePowerTest = 5117,
        AzureDirectCommandInverterReboot = 5118,
        AzureDirectCommandMeterClearEnergyHistory = 5119,
        AzureDirectCommandMeterResetMinMax = 5120,
        AzureDirectCommandOTAUpdate = 5121,
        AzureDirectCommandRollback = 5122,
        /// <summary>
        /// AzureDirectCommandTestMode has no PRO_ twin, so WifiConnect 5124 pairs with
        /// PRO_AzureDirectCommandWifiConnect 6117, a gap of 993.
        /// </summary>
        AzureDirectCommandTestMode = 5123,
        AzureDirectCommandWifiConnect = 5124,
        AzureDirectCommandResetFirmwareFetcher = 5125,
        /// <summary>
        /// By position, Master and Slave here line up with ARM and DSP in the PRO_ run: 5126 with
        /// 6119 and 5127 with 6120. The firmware update and bootloader codes below follow the same
        /// naming swap.
        /// </summary>
        AzureDirectCommandUpdateInverterMaster = 5126,
        AzureDirectCommandUpdateInverterSlave = 5127,
        AzureDirectCommandUpdateMeter = 5128,
        FirmwareDownloaderBlockReset = 5129,
        FirmwareDownloaderStarted = 5130,
        FirmwareDownloaderFailedDownload = 5131,
        FirmwareDownloaderBadHash = 5132,
        FirmwareDownloaderSuccess = 5133,
        FirmwareUpdateUnknownMeterHardware = 5134,
        FirmwareUpdateFailedInverterMaster = 5135,
        FirmwareUpdateFailedInverterSlave = 5136,
        FirmwareUpdateFailedPA = 5137,
        FirmwareUpdateSucceededInverterMaster = 5138,
        FirmwareUpdateSucceededInverterSlave = 5139,
        FirmwareUpdateSucceededPA = 5140,
        FirmwareUpdateProgressInverter = 5141,
        FirmwareUpdateProgressPA = 5142,
        DesiredGoodInvMasterFirmware = 5143,
        DesiredBadInvMasterFirmware = 5144,
        DesiredGoodInvSlaveFirmware = 5145,
        DesiredBadInvSlaveFirmware = 5146,
        DesiredGoodMeterFirmware = 5147,
        DesiredBadMeterFirmware = 5148,
        InverterBootloaderMaster = 5149,
        InverterBootloaderSlave = 5150,
        InverterBootloaderMeter = 5151,
        InverterBootloaderUnknown = 5152,
        FirmwareDownloadGeneralError = 5153,
        FirmwareDownloadBadStatusCode = 5154,
        FirmwareDownloadOpenRequestError = 5155,
        /// <summary>
        /// AzureDirectCommandSetNfcUrl has no PRO_ twin, and NfcWipTriggered 5157 pairs with
        /// PRO_NfcWipTriggered at 6170, outside the run's positional order.
        /// </summary>
        AzureDirectCommandSetNfcUrl = 5156,
        NfcWipTriggered = 5157,
        InverterBootloaderCheckStarted = 5158,
        InverterBootloaderCheckFoundBootloader = 5159,
        InverterBootloaderCheckNoBootloader = 5160,
        SelfAdministeredReboot = 5161,
        AzureDirectCommandKillAzureTask = 5162,
        AzureDirectCommandInverterSerialCommand = 5163,
        DesiredGoodRelaySettings = 5164,
        DesiredBadRelaySettings = 5165,
        InvalidTimezoneVariable = 5166,
        TimeZoneVariableNotDefined = 5167,
        DesiredSettingsError = 5168,
        TimeSyncFromInverterInPast = 5169,
        ScheduleBadRelaySetting = 5170,
        /// <summary>
        /// BadRelaySetting at 5171 ends the second run; its PRO_ counterpart at 6162 is spelled in
        /// the plural as PRO_BadRelaySettings.
        /// </summary>
        BadRelaySetting = 5171,


        
        // !!! keep all PRO things together with the same offset
        PRO_Unknown = 6000,
        /// <summary>
        /// Converting between a 5000-run code and its PRO_ twin by adding 1000 holds only up to
        /// 6051. After that, matching by name works for most pairs, and a few pairs differ in their
        /// names as well.
        /// </summary>
        PRO_AllStarted = 6001,
        PRO_ProcessingDesired = 6002,
        PRO_ProcessedDesired = 6003,
        PRO_StoredSettingsInvalid = 6004,
        PRO_NoStoredSettings = 6005,
        PRO_DesiredMissingVersion = 6006,
        PRO_DesiredGoodEmsSetting = 6007,
        PRO_DesiredBadEmsSetting = 6008,
        PRO_DesiredUnknownEmsSetting = 6009,
        PRO_DesiredGoodEmsFirmware = 6010,
        PRO_DesiredBadEmsFirmware = 6011,
        PRO_AzureDPSRegistrationFailed = 6012,
        PRO_AzureDPSRegistrationCouldNotSave = 6013,
        PRO_AzureDPSRegistrationSuccess = 6014,
        PRO_AzureDPSRegistrationSaved = 6015,
        PRO_AzureMessageConfirmationSuccess = 6016,
        PRO_AzureMessageConfirmationFailed = 6017,
        PRO_AzureMessageSendSuccess = 6018,
        PRO_AzureMessageSendFailed = 6019,
        PRO_AzureDirectCommandReceived = 6020,
        PRO_AzureDirectCommandReceivedNoBody = 6021,
        PRO_AzureDirectCommandInvalidPayload = 6022,
        PRO_AzureDirectCommandFinished = 6023,
        PRO_AzureTwinFullReceived = 6024,
        PRO_AzureTwinFullInvalid = 6025,
        PRO_AzureTwinFullMissingReported = 6026,
        PRO_AzureTwinFullReportedCouldNotAlloc = 6027,
        PRO_AzureTwinFullReportedCouldNotSend = 6028,
        PRO_AzureTwinPatchReceived = 6029,
        PRO_AzureTwinUnknownReceived = 6030,
        PRO_AzureReportedSuccessfulUpload = 6031,
        PRO_AzureReportedFailedUpload = 6032,
        PRO_AzureDeveloperError = 6033,
        PRO_ReportedTraceMismatch = 6034,
        PRO_ReportedCouldNotAllocPatch = 6035,
        PRO_ReportedSuccessful = 6036,
        PRO_ReportedFailed = 6037,
        PRO_ReportedTimedOut = 6038,
        PRO_ReportedDuplicateRequest = 6039,
        PRO_ReportedFullSyncTimedOut = 6040,
        PRO_ReportedInverterUnknownAddress = 6041,
        PRO_ReportedInverterBadSourceSize = 6042,
        PRO_ReportedInverterNoDataAvailable = 6043,
        PRO_DesiredInverterEntryBadType = 6044,
        PRO_DesiredInverterNodeWrongType = 6045,
        PRO_DesiredValidInverterSerialNodeWrongType = 6046,
        PRO_SkippedEmptyTelemetry = 6047,
        PRO_PushedTelemetryOutOfBacklog = 6048,
        PRO_BLEStartAdvertising = 6049,
        PRO_BLEStopAdvertising = 6050,
        PRO_I2CDriverInstallFailed = 6051,
        /// <summary>
        /// This is where the PRO_ numbering starts to fall behind the 5000 run, four lower than its
        /// twin plus 1000.
        /// </summary>
        PRO_InverterSettingsUnknownKey = 6052,
        PRO_InverterSettingsIllegalValue = 6053,
        PRO_InverterSettingsNoGroup = 6054,
        PRO_InverterSettingsBadSourceSize = 6055,
        PRO_InverterSettingsNoDataAvailable = 6056,
        PRO_InverterSettingsRequestImpossible = 6057,
        PRO_InverterSettingsRequestGenerated = 6058,
        PRO_InverterSettingsRequestBufferFull = 6059,
        PRO_InverterUnknownAddress = 6060,
        PRO_InverterBadSourceSize = 6061,
        PRO_InverterNoDataAvailable = 6062,
        PRO_ModbusReadNoResponse = 6063,
        PRO_ModbusReadSuccess = 6064,
        PRO_ModbusReadResponseWrongSize = 6065,
        PRO_ModbusReadErrorResponse = 6066,
        PRO_ModbusReadUnknownResponse = 6067,
        PRO_ModbusWriteSettingIllegalLength = 6068,
        PRO_ModbusWriteWroteUnhandledRegister = 6069,
        PRO_ModbusWriteWroteButNoInverter = 6070,
        PRO_ModbusWriteNoResponse = 6071,
        PRO_ModbusWriteSuccess = 6072,
        PRO_ModbusWriteFailed = 6073,
        PRO_ModbusWriteUnknownResponse = 6074,
        PRO_TimeSyncedFromInverter = 6075,
        PRO_TimeSyncedToInverter = 6076,
        PRO_CapturedInverterSerial = 6077,
        PRO_CapturedInverterSerialChanged = 6078,
        PRO_CannotInitEth = 6079,
        PRO_BeginRollback = 6080,
        PRO_BeginUpdate = 6081,
        PRO_FactoryRollbackFailed = 6082,
        PRO_FactoryRollbackStarting = 6083,
        PRO_OTADevError = 6084,
        PRO_OTAUpdateDownloadFailed = 6085,
        PRO_OTAUpdateDownloadSuccess = 6086,
        PRO_OTAUpdateFailedPostCheck = 6087,
        PRO_OTAUpdateStarted = 6088,
        PRO_OTAUpdateSuccessPostCheck = 6089,
        PRO_OTAWaitingForCloudBeforeSignoff = 6090,
        PRO_InverterSyncNoExpectedSN = 6091,
        PRO_InverterSyncNoCurrentSN = 6092,
        PRO_InverterSyncMismatchSN = 6093,
        PRO_DevError = 6094,
        PRO_SNTPStarted = 6095,
        PRO_SNTPTimeSynced = 6096,
        PRO_SNTPUnknownEvent = 6097,
        /// <summary>
        /// OTAProgressReport here and OTAProgressUpdate in the 5000 run differ in name, so a
        /// name-based match between the runs misses this pair.
        /// </summary>
        PRO_OTAProgressReport = 6098,
        PRO_EventQueueFull = 6099,
        PRO_AzureRequestingFullDeviceTwinFromPatch = 6100,
        PRO_AzureRequestingFullDeviceTwinFromReq = 6101,
        PRO_TelemetryBandExpired = 6102,
        PRO_AzureDirectCommandAlive = 6103,
        PRO_AzureDirectCommandBleAdvertise = 6104,
        PRO_AzureDirectCommandDPSOverride = 6105,
        PRO_AzureDirectCommandEMSFactoryReset = 6106,
        PRO_AzureDirectCommandEMSReboot = 6107,
        PRO_AzureDirectCommandInverterClearEnergyHistory = 6108,
        PRO_AzureDirectCommandInverterFactoryReset = 6109,
        PRO_AzureDirectCommandInverterPowerFactorTest = 6110,
        PRO_AzureDirectCommandInverterReactivePowerTest = 6111,
        PRO_AzureDirectCommandInverterReboot = 6112,
        PRO_AzureDirectCommandMeterClearEnergyHistory = 6113,
        PRO_AzureDirectCommandMeterResetMinMax = 6114,
        PRO_AzureDirectCommandOTAUpdate = 6115,
        PRO_AzureDirectCommandRollback = 6116,
        PRO_AzureDirectCommandWifiConnect = 6117,
        PRO_AzureDirectCommandResetFirmwareFetcher = 6118,
        /// <summary>
        /// The PRO_ run uses ARM and DSP where the 5000 run uses Master and Slave.
        /// </summary>
        PRO_AzureDirectCommandUpdateInverterARM = 6119,
        PRO_AzureDirectCommandUpdateInverterDSP = 6120,
        PRO_AzureDirectCommandUpdateMeter = 6121,
        PRO_FirmwareDownloaderBlockReset = 6122,
        PRO_FirmwareDownloaderStarted = 6123,
        PRO_FirmwareDownloaderFailedDownload = 6124,
        PRO_FirmwareDownloaderBadHash = 6125,
        PRO_FirmwareDownloaderSuccess = 6126,
        PRO_FirmwareUpdateUnknownMeterHardware = 6127,
        PRO_FirmwareUpdateFailedInverterARM = 6128,
        PRO_FirmwareUpdateFailedInverterDSP = 6129,
        PRO_FirmwareUpdateFailedPA = 6130,
        PRO_FirmwareUpdateSucceededInverterARM = 6131,
        PRO_FirmwareUpdateSucceededInverterDSP = 6132,
        PRO_FirmwareUpdateSucceededPA = 6133,
        PRO_FirmwareUpdateProgressInverter = 6134,
        PRO_FirmwareUpdateProgressPA = 6135,
        PRO_DesiredGoodInvARMFirmware = 6136,
        PRO_DesiredBadInvARMFirmware = 6137,
        PRO_DesiredGoodInvDSPFirmware = 6138,
        PRO_DesiredBadInvDSPFirmware = 6139,
        PRO_DesiredGoodMeterFirmware = 6140,
        PRO_DesiredBadMeterFirmware = 6141,
        PRO_InverterBootloaderARM = 6142,
        PRO_InverterBootloaderDSP = 6143,
        PRO_InverterBootloaderMeter = 6144,
        PRO_InverterBootloaderUnknown = 6145,
        PRO_FirmwareDownloadGeneralError = 6146,
        PRO_FirmwareDownloadBadStatusCode = 6147,
        PRO_FirmwareDownloadOpenRequestError = 6148,
        PRO_InverterBootloaderCheckStarted = 6149,
        PRO_InverterBootloaderCheckFoundBootloader = 6150,
        PRO_InverterBootloaderCheckNoBootloader = 6151,
        PRO_SelfAdministeredReboot = 6152,
        PRO_AzureDirectCommandKillAzureTask = 6153,
        PRO_AzureDirectCommandInverterSerialCommand = 6154,
        PRO_DesiredGoodRelaySettings = 6155,
        PRO_DesiredBadRelaySettings = 6156,
        PRO_InvalidTimezoneVariable = 6157,
        PRO_TimeZoneVariableNotDefined = 6158,
        PRO_DesiredSettingsError = 6159,
        PRO_TimeSyncFromInverterInPast = 6160,
        PRO_ScheduleBadRelaySetting = 6161,
        PRO_BadRelaySettings = 6162,
        /// <summary>
        /// From 6163 to 6218, the PRO_ run holds entries with no twin in the 5000 run, such as
        /// inverter control, battery manager, constraint, site settings, memory and reboot reason
        /// codes.
        /// </summary>
        PRO_DesiredBadInverterControlSettings = 6163,
        PRO_DesiredGoodInverterControlSettings = 6164,
        PRO_DesiredGoodBatteryManagerSettings = 6165,
        PRO_DesiredBadBatteryManagerSettings = 6166,
        PRO_AzureDirectCommandEMSBatteryStart = 6167,
        PRO_StartBatterySignalSent = 6168,
        PRO_DesiredBatteryCountMismatchWithActual = 6169,
        PRO_NfcWipTriggered = 6170,
        PRO_StoredInvSerialMismatchWithActual = 6171,
        PRO_ExportLimitIncompleteSettings = 6172,
        PRO_ExportLimitConfigured = 6173,
        PRO_GenLimitIncompleteSettings = 6174,
        PRO_GenLimitConfigured = 6175,
        PRO_GenerationHardLimitNotSupported = 6176,
        PRO_GenerationHardAndSoftLimitsNotSupported = 6177,
        PRO_DesiredBadConstraintSettings = 6178,
        PRO_DesiredGoodConstraintSettings = 6179,
        PRO_STM32NotResponding = 6180,
        PRO_DesiredGoodSiteSettings = 6181,
        PRO_DesiredBadSiteSettings = 6182,
        PRO_AzureDirectCommandClearReported = 6183,
        PRO_FailedToSaveDesiredSettings = 6184,
        PRO_SavedDesiredSettings = 6185,
        PRO_NFCURLSet = 6186,
        PRO_NFCFailedToSetURL = 6187,
        PRO_ModbusReadNoResponseMeter = 6188,
        PRO_ModbusReadNoResponseInverter = 6189,
        PRO_ReadNoResponseBatteries = 6190,
        PRO_AzureDirectCommandUploadLog = 6191,
        PRO_AzureDirectCommandBatterySerialCommand = 6192,
        PRO_AzureDirectCommandMeterGridSerialCommand = 6193,
        PRO_AzureDirectCommandMeterAuxSerialCommand = 6194,
        PRO_ConstraintStarted = 6195,
        PRO_ConstraintEnded = 6196,
        PRO_FirmwareUpdateProgressInverterARM = 6197,
        PRO_FirmwareUpdateProgressInverterDSP = 6198,
        PRO_TaskFreeMemoryAlarm = 6199,
        PRO_HeapFreeMemoryAlarm = 6200,
        PRO_MaxTempAlarm = 6201,
        PRO_VoltageAlarm = 6202,
        PRO_CpuUtilisationPctAlarm = 6203,
        PRO_LostCommsWithPeer = 6204,
        PRO_CannotConnectToPeer = 6205,
        PRO_IncompatibleFirmware = 6206,
        PRO_MeterNotFound = 6207,
        /// <summary>
        /// The five ESP32 reboot codes 6208 to 6212 are separate values, so one reboot matches one
        /// of them, with 6212 for a reason not covered by the other four.
        /// </summary>
        PRO_ESP32PowerReboot = 6208,
        PRO_ESP32PanicReboot = 6209,
        PRO_ESP32WatchdogReboot = 6210,
        PRO_ESP32SoftwareReboot = 6211,
        PRO_ESP32UnknownReboot = 6212,
        PRO_SetInverterRegSameValueFrequent = 6213,
        PRO_FirmwareUpdateProgressBattery = 6214,
        /// <summary>
        /// The upper-case BATTERY is part of the identifier, so ToString prints it that way.
        /// Enum.Parse of "PRO_FirmwareUpdateFailedBattery" fails unless ignoreCase is true, while
        /// the neighbouring 6214 and 6216 use "Battery".
        /// </summary>
        PRO_FirmwareUpdateFailedBATTERY = 6215,
        PRO_FirmwareUpdateSucceededBATTERY = 6216,
        PRO_DesiredGoodBatteryFirmware = 6217,
        /// <summary>
        /// At 6218, this is the highest defined value. Casting any unlisted integer still yields an
        /// ErrorCode, but Enum.IsDefined returns false and ToString prints the digits, so
        /// (ErrorCode)192 prints "192".
        /// </summary>
        PRO_DesiredBadBatteryFirmware = 6218,
    }
}
