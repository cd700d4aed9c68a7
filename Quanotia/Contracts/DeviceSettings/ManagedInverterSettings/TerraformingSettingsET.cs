namespace Quanotia.Contracts.DeviceSettings.ManagedInverterSettings
{
    /// <summary>
    /// These are register keys for a different inverter family than the ES class, so names such as
    /// BackUpEnable repeat here with different addresses.
    /// </summary>
    public static class TerraformingSettingsET
    {
        /// <summary>
        /// 0xB04C - R485 Modbus baudrate.
        /// </summary>
        public const string RS485ModbusBaudrate = "RS485ModbusBaudrate (0xB04C)";

        /// <summary>
        /// 0xB0BD - An ISO limit value that represents percentage. Once the current value exceed the limit, the Inverter reduces power gradually until it reach 0%.
        /// </summary>
        public const string IsoLimit = "IsoLimit (0xB0BD)";

        /// <summary>
        /// 0xB0BE - LVRT
        /// </summary>
        public const string LVRT = "LVRT (0xB0BE)";

        /// <summary>
        /// 0xB0BF - Island protection enable on/off status.
        /// </summary>
        public const string Islanding = "Islanding (0xB0BF)";

        /// <summary>
        /// 0xB0C2 - The lowest PV voltage at which the inverter attempts to start up.
        /// </summary>
        public const string LowestFeedingVoltageofPV = "LowestFeedingVoltageofPV (0xB0C2)";

        /// <summary>
        /// 0xB0C4 - Indicate if backup feature is enabled.
        /// </summary>
        public const string BackUpEnable = "BackUpEnable (0xB0C4)";

        /// <summary>
        /// 0xB0C5 - If enabled, the inverter will switch to back-up support mode when the utility grid fails. 
        ///   Back-up loads will be powered by the Inverter. 
        ///   If disabled, the Inverter will not support the back-up generation network when the utility grid fails.
        /// </summary>
        public const string AutoStartBackup = "AutoStartBackup (0xB0C5)";

        /// <summary>
        /// 0xB0C6
        /// </summary>
        public const string GridWaveCheckLevel = "GridWaveCheckLevel (0xB0C6)";

        /// <summary>
        /// 0xB0C7 Rapid Cuttoff voltage.
        /// </summary>
        public const string RapidCutOff = "RapidCutOff (0xB0C7)";

        /// <summary>
        /// 0xB0C8 - Back-up start delay period after grid outage
        /// </summary>
        public const string BackupStartDly = "BackupStartDly (0xB0C8)";

        /// <summary>
        /// 0xB0CC
        /// </summary>
        public const string Backupoverloaddelay = "Backupoverloaddelay (0xB0CC)";

        /// <summary>
        /// 0xB0D0 - THIS BACK-UP OPTION SHOULD BE SELECTED WHEN SINGLE PHASE LOAD IS CONNECTED.
        /// </summary>
        public const string ThreePhaseUnbalancedoutput = "ThreePhaseUnbalancedoutput (0xB0D0)";

        /// <summary>
        /// 0xB0D2
        /// </summary>
        public const string HighImpMode = "HighImpMode (0xB0D2)";

        /// <summary>
        /// 0xB79F
        /// </summary>
        public const string DREDcmd = "DREDcmd (0xB79F)";

        /// <summary>
        /// 0xB7A2 - Indicates that the inverter has been setup in an off-grid (i.e. where it is
        /// a pure off-grid circuit that shouldnt make a noise when the grid goes away)
        /// </summary>
        public const string DredOffGridCheck = "DredOffGridCheck (0xB7A2)";

        /// <summary>
        /// 0xB98C - The battery setting from the user is that 10-15% is below this setting, it will force batteries into Eco Mode.
        /// </summary>
        public const string StopSocProtect = "StopSocProtect (0xB98C)";

        /// <summary>
        /// 0xB992
        /// </summary>
        public const string DCVoltOutputKeepBattVoltOn = "DCVoltOutputKeepBattVoltOn (0xB992)";

        /// <summary>
        /// 0xB999 BATT BMS CURR LMT COFF.
        /// </summary>
        public const string BatBMSCurrLmtCoff = "BatBMSCurrLmtCoff (0xB999)";

        /// <summary>
        /// 0xB99A - Battery BMS Protocol value, used instead of lookup by Part Number (not yet exploited)
        /// </summary>
        public const string BMSProtocolCode = "BMSProtocolCode (0xB99A)";

        /// <summary>
        /// 0xB9AD
        /// </summary>
        public const string ClearAllEconomicData = "ClearAllEconomicData (0xB9AD)";

        /// <summary>
        /// 0xB12C
        /// </summary>
        public const string BattSOCUnderMin = "BattSOCUnderMin (0xB12C)";

        /// <summary>
        /// 0xB12E - When user wants to set inverter into off-line mode,
        /// Battery can only be charged when SOC lower than this value, 
        /// and battery can only be discharged when SOC higher than this value.
        /// </summary>
        public const string BattOfflineSOCUnderMin = "BattOfflineSOCUnderMin (0xB12E)";

        /// <summary>
        /// 0xB7A4 - How long do we see comms fail before considering haywire.
        /// </summary>
        public const string CommsTimeout = "CommsTimeout (0xB7A4)";
    }
}
