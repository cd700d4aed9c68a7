using Quanotia.Contracts.Telemetry;

namespace Quanotia.Bands.Inverter
{
    public interface IBandESC : IBand
    {
     // ActiveCurveVolt
        Units.Volt ActiveCurveVolt { get; }

     // App Mode 
        ushort AppModeIndex { get; }

     //ReadBack AS4777.2:2015 Parameter 
        AS477Parameters AS4777_2Parameters { get; }

     // Auto start backup 
        bool AutoStartBackup { get; }

     // BackUp Enable 
        bool BackUpEnable { get; }

     // Backup battery start delay minutes 
        ushort BackupStartDelayMinutes { get; }

     // BatActiveMinute:100 	quanotia hacking and using this as period hours in this band. 
        System.TimeSpan BatActivePeriod { get; }

     // BatBMSCurrLmtCoff 
        decimal BatBMSCurrLmtCoff { get; }

     // BatChargePowerMax 
        decimal BatChargePowerMax { get; }

     // BatDisPowerSet 
        decimal BatDisPowerSet { get; }

     // Battery average charge voltage 
        Units.Volt BattAvgChagVolt { get; }

     // Battery average charge hours 
        System.TimeSpan BattAvgChgHours { get; }

     // Battery charge current max 
        Units.Ampere BattChargeCurrMax { get; }

     // Battery charge voltage max 
        Units.Volt BattChargeVoltMax { get; }

     // Battery discharge current max 
        Units.Ampere BattDisChargeCurrMax { get; }

     // Battery floating charge current 
        Units.Ampere BattFloatCurr { get; }

     // Battery floating charge voltage 
        Units.Volt BattFloatVolt { get; }

     // SOCUnderMin.  Reuse 4.2 having checks already 
        decimal BattOfflineSOCUnderMin0to1 { get; }

     // BattOffline voltage under minimum 
        Units.Volt BattOfflineVoltUnderMin { get; }

     // BattSOCUnderMin 
        decimal BattSOCUnderMin { get; }

     // Charge to float time 
        System.TimeSpan BattToFloatTime { get; }

     // Battery type index 
        FloatBattType BattTypeIndex { get; }

     // Battery under min charge voltage 
        Units.Volt BattVoltUnderMin { get; }

        /// <summary>
        /// BMS protocol used by the battery link.
        /// </summary>
        BMSProtocolCode BMSProtocolCode { get; }

     // Battery charge time end 
        ushort ChargerTimeEnd { get; }

     // Battery charge time start 
        ushort ChargerTimeStart { get; }

     // DCVoltOutput 
        bool DCVoltOutput { get; }

     //DesactiveCurveVolt 
        Units.Volt DesactiveCurveVolt { get; }

     // Battery discharge time end time 
        ushort DisChargerTimeEnd { get; }

     // Battery discharge time start time 
        ushort DisChargerTimeStart { get; }

     // Enable discharge battery with pv 
        bool DisChgWithPVEnable { get; }

     // EnableCurve 
        bool EnableCurve { get; }

     // EnableMPPT4Shadow 
        bool EnableMPPT4Shadow { get; }

     // FeedPowerEnable 
        bool FeedPowerEnable { get; }

     // FeedPowerPara 
        Units.Watt FeedPowerPara { get; }

     // Function status 
        FunctionStatus FunctionStatus { get; }

     // GridFreqHighS1 
        Units.Frequency GridFreqHighS1 { get; }

     // GridFreqHighS1Time 
        System.TimeSpan GridFreqHighS1Time { get; }

     // GridFreqHighS2 
        Units.Frequency GridFreqHighS2 { get; }

     // GridFreqHighS2Time 
        System.TimeSpan GridFreqHighS2Time { get; }

     // GridFreqLowS1 
        Units.Frequency GridFreqLowS1 { get; }

     // GridFreqLowS1Time 
        System.TimeSpan GridFreqLowS1Time { get; }

     // GridFreqLowS2 
        Units.Frequency GridFreqLowS2 { get; }

     // GridFreqLowS2Time 
        System.TimeSpan GridFreqLowS2Time { get; }

     // GridFreqRecoverHigh 
        Units.Frequency GridFreqRecoverHigh { get; }

     // GridFreqRecoverLow 
        Units.Frequency GridFreqRecoverLow { get; }

     // GridFreqRecoverTime 
        System.TimeSpan GridFreqRecoverTime { get; }

     // GridLimitByVolSlope 
        ushort GridLimitByVolSlope { get; }

     // GridLimitByVolStartPer 
        decimal GridLimitByVolStartPer { get; }

     // GridLimitByVolStartVol 
        Units.Volt GridLimitByVolStartVol { get; }

     // GridVoltHighS1 
        Units.Volt GridVoltHighS1 { get; }

     // GridVoltHighS1Time 
        System.TimeSpan GridVoltHighS1Time { get; }

     // GridVoltHighS2 
        Units.Volt GridVoltHighS2 { get; }

     // GridVoltHighS2Time 
        System.TimeSpan GridVoltHighS2Time { get; }

     // GridVoltLowS1 
        Units.Volt GridVoltLowS1 { get; }

     // GridVoltLowS1Time 
        System.TimeSpan GridVoltLowS1Time { get; }

     // GridVoltLowS2 
        Units.Volt GridVoltLowS2 { get; }

     // GridVoltLowS2Time 
        System.TimeSpan GridVoltLowS2Time { get; }

     // GridVoltQuality 
        Units.Volt GridVoltQuality { get; }

     // GridVoltRecoverHigh 
        Units.Volt GridVoltRecoverHigh { get; }

     // GridVoltRecoverLow 
        Units.Volt GridVoltRecoverLow { get; }

     // GridVoltRecoverTime 
        System.TimeSpan GridVoltRecoverTime { get; }

     // GridWaveCheckLevel 
        GridWaveQualityLevelCheck GridWaveCheckLevel { get; }

     // Iso Resistance Limit 
        Units.Ohm IsoLimit { get; }

     // Lead Battery Capacity 
        Units.Capacity LeadBatCapacity { get; }

     // Manufacturer Code 
        ushort ManufacturerCode { get; }

     // MeterCheckValue 
        Units.Watt MeterCheckValue { get; }

     // MeterConnectCheckFlag 
        bool MeterConnectCheckFlag { get; }

     // Meter Connect Status 
        MeterConnectStatus MeterConnectStatus { get; }

     // NoGridChargeEnable 
        bool NoGridChargeEnable { get; }

     // Off Grid Battery Auto Charging Or Not 
        bool OffGridAutoCharge { get; }

     // OnlyNightDischarge 
        bool OnlyNightDischarge { get; }

        /// <summary>
        /// Raw decimal points with no unit attached.
        /// </summary>
        decimal PointBValue { get; }

        decimal PointCValue { get; }

     // RapidCutOff cutting power grid 
        bool RapidCutOff { get; }

     // Recovery time after grid side operation exception 
        ushort RecoverTimeEE { get; }

     // RPControlPara 
        short RPControlPara { get; }

        /// <summary>
        /// Safety country read back from the inverter.
        /// </summary>
        Country SafetyCountry { get; }

     // StopSocProtect 
        bool StopSocProtect { get; }

     // TBD 
        ushort TBDx0570 { get; }

     // TBD 
        ushort TBDx0573 { get; }

     // UPS Standard Voltage Type 
        UpsStdVoltType UpsStdVoltType { get; }

        /// <summary>
        /// Energy storage power mode, paired with WgPowerSet.
        /// </summary>
        InverterESPowerMode WgPowerMode { get; }

     // WgPowerSet 
        Units.Watt WgPowerSet { get; }

    }
}
