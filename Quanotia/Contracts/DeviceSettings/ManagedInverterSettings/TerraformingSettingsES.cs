namespace Quanotia.Contracts.DeviceSettings.ManagedInverterSettings
{
    /// <summary>
    /// Each key embeds its register address in the text, so renaming one breaks matching with
    /// stored settings keyed on the full string.
    /// </summary>
    public static class TerraformingSettingsES
    {
        /// <summary>
        /// 0x0000 - The lowest PV voltage at which the inverter attempts to start up.
        /// </summary>
        public const string LowestFeedingPVVoltage = "LowestFeedingPVVoltage (0x0000)";
        
        /// <summary>
        ///  0x0001 Reconnect time
        /// </summary>
        public const string ReconnectTime = "ReconnectTime (0x0001)";
        
        /// <summary>
        /// 0x0002
        /// </summary>
        public const string LowLimitGridVoltage = "LowLimitGridVoltage (0x0002)";

        /// <summary>
        /// 0x0003
        /// </summary>
        public const string HighLimitGridVoltage = "HighLimitGridVoltage (0x0003)";

        /// <summary>
        /// 0x0004
        /// </summary>
        public const string LowLimitGridFrequency = "LowLimitGridFrequency (0x0004)";

        /// <summary>
        /// 0x0005
        /// </summary>
        public const string HighLimitGridFreqency = "HighLimitGridFreqency (0x0005)";

        /// <summary>
        /// 0x0556 - Indicate if backup feature is enabled
        /// </summary>
        public const string BackUpEnable = "BackUpEnable (0x0556)";

        /// <summary>
        /// 0x0568 - If enabled, the inverter will switch to back-up support mode when the utility grid fails. 
        ///   Back-up loads will be powered by the Quanotia SmartHybrid Inverter. 
        ///   If disabled, the Quanotia SmartHybrid Inverter will not support the back-up generation network when the utility grid fails.
        /// </summary>
        public const string AutoStartBackup = "AutoStartBackup (0x0568)";

        /// <summary>
        /// 0x0569 - If the battery is in discharging status and the battery SOC is lower than this set value, the battery discharging mode will be forbidden until battery 
        ///   SOC is higher than the set value bySOC Recover Time.
        /// </summary>
        public const string StopSocProtect = "StopSocProtect (0x0569)";

        /// <summary>
        /// 0x056A - Apagado, Inverter goes into stanby when battery is unable to charge. 
        /// Encendido, Inverter keeps battery connected to PV lines in case battery voltage falls out of operating range.
        /// </summary>
        public const string DCVoltOutput = "DCVoltOutput (0x056A)";

        /// <summary>
        /// 0x0575
        /// </summary>
        public const string GridWaveCheckLevel = "GridWaveCheckLevel (0x0575)";

        /// <summary>
        /// 0x0597
        /// </summary>
        public const string BackupStartDly = "BackupStartDly (0x0597)";

        /// <summary>
        /// 0x0598 - AFTER THE PREDEFINED TIME,THE PROTECTED BATTERY CAN BE DISCHARGED.
        /// </summary>
        public const string RecoverTimeEE = "RecoverTimeEE (0x0598)";

        /// <summary>
        /// 0x059B
        /// </summary>
        public const string BatBMSCurrLmtCoff = "BatBMSCurrLmtCoff (0x059B)";

        /// <summary>
        /// 0x05A2 - Obsolete. Not used for nearly 5 years across all firmware.
        /// </summary>
        public const string OnlyNightDischarge = "OnlyNightDischarge (0x05A2)";

        /// <summary>
        /// 0x0700 - Obsolete. Not used for nearly 5 years across all firmware.
        /// </summary>
        public const string ClrAllEcoEnable = "ClrAllEcoEnable (0x0700)";

        /// <summary>
        /// 0x05A1 - SOC threshold on and off mode.
        /// </summary>
        public const string BattOfflineSOCUnderMin = "BattOfflineSOCUnderMin (0x05A1)";

        /// <summary>
        /// 0x05A8 - BATTERY DISCHARGE IS FORBIDDEN WHEN PV POWER IS LOW. UNIT:10 W.
        /// </summary>
        public const string BatteryModePVCharge = "BatteryModePVCharge (0x05A8)";
    }
}
