/*
 * Carries one snapshot of inverter settings as a flat, serializable record. It covers battery
 * charge and discharge windows and limits, backup and feed-in switches, staged grid voltage and
 * frequency trip thresholds with their delays, recovery limits, curve settings, and meter and BMS
 * status. Values go in once through the constructor and are read through public properties whose
 * setters are private, so after construction the object is only read and serialized. No member
 * checks or derives anything, and every value is stored exactly as passed, including start and end
 * times and high and low limits, whose order is never compared.
 */
namespace Quanotia.Contracts.Telemetry
{
	using Newtonsoft.Json;
	using Quanotia.Units;
using Quanotia.Utils;
using System;

	/// <summary>
	/// OptOut makes Json.NET serialize every public property, so any property added to this class
	/// appears in the output unless it is marked to be ignored. The class is typed as an
	/// ITelemetryBand, like the other band records in this namespace.
	/// </summary>
	[JsonObject(MemberSerialization.OptOut)]
	public class InverterBandCTelemetry : ITelemetryBand
	{
		/// <summary>
		/// Takes one argument per stored value and copies each into the property of the same name,
		/// with no validation, conversion or defaulting. There is no parameterless constructor, so
		/// Json.NET would deserialize through this one, matching parameters to JSON properties by
		/// name while ignoring case. A parameter renamed apart from its property would therefore
		/// come back as its type's default. Arguments are positional and many share a type, such as
		/// the long runs of Volt, TimeSpan and bool values, so swapping two at a call site still
		/// compiles.
		/// </summary>
		public InverterBandCTelemetry(TimeSpan chargerTimeStart, TimeSpan chargerTimeEnd, decimal batChargePowerMax, TimeSpan disChargerTimeStart, TimeSpan disChargerTimeEnd, decimal batDisPowerSet, bool backUpEnable, bool offGridAutoCharge, bool enableMPPT4Shadow, bool feedPowerEnable, ushort manufacturerCode, Capacity leadBatCapacity, Volt battChargeVoltMax, Ampere battChargeCurrMax, Ampere battDisChargeCurrMax, Volt battVoltUnderMin, decimal battSOCUnderMin, TimeSpan ?batActivePeriod, decimal rPControlPara, Volt battFloatVolt, Ampere battFloatCurr, TimeSpan battToFloatTime, FloatBattType battTypeIndex, Watt feedPowerPara, bool autoStartBackup, bool stopSocProtect, bool dCVoltOutput, Volt battAvgChagVolt, TimeSpan battAvgChgHours, AS477Parameters aS4777_2Parameters, InverterModeValue wgPowerMode, Watt wgPowerSet, bool noGridChargeEnable, bool disChgWithPVEnable, ushort appModeIndex, GridWaveQualityLevelCheck gridWaveCheckLevel, Watt meterCheckValue, bool rapidCutOff, Volt gridVoltQuality, Volt gridVoltHighS2, Volt gridVoltLowS2, TimeSpan gridVoltHighS2Time, TimeSpan gridVoltLowS2Time, Volt gridVoltHighS1, Volt gridVoltLowS1, TimeSpan gridVoltHighS1Time, TimeSpan gridVoltLowS1Time, Frequency gridFreqHighS2, Frequency gridFreqLowS2, TimeSpan gridFreqHighS2Time, TimeSpan gridFreqLowS2Time, Frequency gridFreqHighS1, Frequency gridFreqLowS1, TimeSpan gridFreqHighS1Time, TimeSpan gridFreqLowS1Time, Volt gridVoltRecoverHigh, Volt gridVoltRecoverLow, TimeSpan gridVoltRecoverTime, Frequency gridFreqRecoverHigh, Frequency gridFreqRecoverLow, TimeSpan gridFreqRecoverTime, decimal pointBValue, decimal pointCValue, Volt gridLimitByVolStartVol, decimal gridLimitByVolStartPer, ushort gridLimitByVolSlope, Volt activeCurveVolt, Volt desactiveCurveVolt, bool enableCurve, TimeSpan backupStartDly, ushort recoverTimeEE, Country safetyCountry, Ohm isoLimit, decimal batBMSCurrLmtCoff, bool meterConnectCheckFlag, MeterConnectStatus meterConnectStatus, UpsStdVoltType upsStdVoltType, FunctionStatus functionStatus, Volt battOfflineVoltUnderMin, decimal battOfflineSOCUnderMin, bool onlyNightDischarge, BMSProtocolCode bMSProtocolCode)
		{
			this.ChargerTimeStart = chargerTimeStart;
			this.ChargerTimeEnd = chargerTimeEnd;
			this.BatChargePowerMax = batChargePowerMax;
			this.DisChargerTimeStart = disChargerTimeStart;
			this.DisChargerTimeEnd = disChargerTimeEnd;
			this.BatDisPowerSet = batDisPowerSet;
			this.BackUpEnable = backUpEnable;
			this.OffGridAutoCharge = offGridAutoCharge;
			this.EnableMPPT4Shadow = enableMPPT4Shadow;
			this.FeedPowerEnable = feedPowerEnable;
			this.ManufacturerCode = manufacturerCode;
			this.LeadBatCapacity = leadBatCapacity;
			this.BattChargeVoltMax = battChargeVoltMax;
			this.BattChargeCurrMax = battChargeCurrMax;
			this.BattDisChargeCurrMax = battDisChargeCurrMax;
			this.BattVoltUnderMin = battVoltUnderMin;
			this.BattSOCUnderMin = battSOCUnderMin;
			// This is the only parameter accepted as nullable, so it is the one value a caller can
			// leave absent; a null is stored unchanged.
			this.BatActivePeriod = batActivePeriod;
			this.RPControlPara = rPControlPara;
			this.BattFloatVolt = battFloatVolt;
			this.BattFloatCurr = battFloatCurr;
			this.BattToFloatTime = battToFloatTime;
			this.BattTypeIndex = battTypeIndex;
			this.FeedPowerPara = feedPowerPara;
			this.AutoStartBackup = autoStartBackup;
			this.StopSocProtect = stopSocProtect;
			this.DCVoltOutput = dCVoltOutput;
			this.BattAvgChagVolt = battAvgChagVolt;
			this.BattAvgChgHours = battAvgChgHours;
			this.AS4777_2Parameters = aS4777_2Parameters;
			this.WgPowerMode = wgPowerMode;
			this.WgPowerSet = wgPowerSet;
			this.NoGridChargeEnable = noGridChargeEnable;
			this.DisChgWithPVEnable = disChgWithPVEnable;
			this.AppModeIndex = appModeIndex;
			this.GridWaveCheckLevel = gridWaveCheckLevel;
			this.MeterCheckValue = meterCheckValue;
			this.RapidCutOff = rapidCutOff;
			this.GridVoltQuality = gridVoltQuality;
			// Grid protection values come in two stages, S2 and S1, and each stage has a high and
			// a low voltage limit with a time for each limit. The frequency block starting at
			// GridFreqHighS2 repeats this layout, and nothing checks that a high limit is above
			// its low partner.
			this.GridVoltHighS2 = gridVoltHighS2;
			this.GridVoltLowS2 = gridVoltLowS2;
			this.GridVoltHighS2Time = gridVoltHighS2Time;
			this.GridVoltLowS2Time = gridVoltLowS2Time;
			this.GridVoltHighS1 = gridVoltHighS1;
			this.GridVoltLowS1 = gridVoltLowS1;
			this.GridVoltHighS1Time = gridVoltHighS1Time;
			this.GridVoltLowS1Time = gridVoltLowS1Time;
			this.GridFreqHighS2 = gridFreqHighS2;
			this.GridFreqLowS2 = gridFreqLowS2;
			this.GridFreqHighS2Time = gridFreqHighS2Time;
			this.GridFreqLowS2Time = gridFreqLowS2Time;
			this.GridFreqHighS1 = gridFreqHighS1;
			this.GridFreqLowS1 = gridFreqLowS1;
			this.GridFreqHighS1Time = gridFreqHighS1Time;
			this.GridFreqLowS1Time = gridFreqLowS1Time;
			// Recovery values pair a high and a low limit with one shared time for voltage and one
			// for frequency, whereas the trip stages keep a separate time for each limit.
			this.GridVoltRecoverHigh = gridVoltRecoverHigh;
			this.GridVoltRecoverLow = gridVoltRecoverLow;
			this.GridVoltRecoverTime = gridVoltRecoverTime;
			this.GridFreqRecoverHigh = gridFreqRecoverHigh;
			this.GridFreqRecoverLow = gridFreqRecoverLow;
			this.GridFreqRecoverTime = gridFreqRecoverTime;
			this.PointBValue = pointBValue;
			this.PointCValue = pointCValue;
			this.GridLimitByVolStartVol = gridLimitByVolStartVol;
			this.GridLimitByVolStartPer = gridLimitByVolStartPer;
			this.GridLimitByVolSlope = gridLimitByVolSlope;
			this.ActiveCurveVolt = activeCurveVolt;
			this.DesactiveCurveVolt = desactiveCurveVolt;
			this.EnableCurve = enableCurve;
			this.BackupStartDly = backupStartDly;
			this.RecoverTimeEE = recoverTimeEE;
			this.SafetyCountry = safetyCountry;
			this.IsoLimit = isoLimit;
			this.BatBMSCurrLmtCoff = batBMSCurrLmtCoff;
			this.MeterConnectCheckFlag = meterConnectCheckFlag;
			this.MeterConnectStatus = meterConnectStatus;
			this.UpsStdVoltType = upsStdVoltType;
			this.FunctionStatus = functionStatus;
			this.BattOfflineVoltUnderMin = battOfflineVoltUnderMin;
			this.BattOfflineSOCUnderMin = battOfflineSOCUnderMin;
			this.OnlyNightDischarge = onlyNightDischarge;
			this.BMSProtocolCode = bMSProtocolCode;
		}

		/// <summary>
		/// Every setter is private and only the constructor assigns these properties, so an
		/// instance does not change once built; a new snapshot needs a new instance.
		/// </summary>
		public TimeSpan ChargerTimeStart { get; private set; }
		public TimeSpan ChargerTimeEnd { get; private set; }
		/// <summary>
		/// Held as a bare decimal rather than a Watt, so no unit travels with it and its scale is
		/// whatever the caller supplied; the same applies to BatDisPowerSet.
		/// </summary>
		public decimal BatChargePowerMax { get; private set; }
		public TimeSpan DisChargerTimeStart { get; private set; }
		public TimeSpan DisChargerTimeEnd { get; private set; }
		public decimal BatDisPowerSet { get; private set; }
		public bool BackUpEnable { get; private set; }
		public bool OffGridAutoCharge { get; private set; }
		public bool EnableMPPT4Shadow { get; private set; }
		public bool FeedPowerEnable { get; private set; }
		public ushort ManufacturerCode { get; private set; }
		public Capacity LeadBatCapacity { get; private set; }
		public Volt BattChargeVoltMax { get; private set; }
		public Ampere BattChargeCurrMax { get; private set; }
		public Ampere BattDisChargeCurrMax { get; private set; }
		public Volt BattVoltUnderMin { get; private set; }
		/// <summary>
		/// State-of-charge thresholds are bare decimals with no range check; a value outside any
		/// expected range is stored as given.
		/// </summary>
		public decimal BattSOCUnderMin { get; private set; }
		public TimeSpan? BatActivePeriod { get; private set; }
		public decimal RPControlPara { get; private set; }
		public Volt BattFloatVolt { get; private set; }
		public Ampere BattFloatCurr { get; private set; }
		public TimeSpan BattToFloatTime { get; private set; }
		public FloatBattType BattTypeIndex { get; private set; }
		public Watt FeedPowerPara { get; private set; }
		public bool AutoStartBackup { get; private set; }
		public bool StopSocProtect { get; private set; }
		public bool DCVoltOutput { get; private set; }
		public Volt BattAvgChagVolt { get; private set; }
		public TimeSpan BattAvgChgHours { get; private set; }
		public AS477Parameters AS4777_2Parameters { get; private set; }
		public InverterModeValue WgPowerMode { get; private set; }
		public Watt WgPowerSet { get; private set; }
		public bool NoGridChargeEnable { get; private set; }
		public bool DisChgWithPVEnable { get; private set; }
		public ushort AppModeIndex { get; private set; }
		public GridWaveQualityLevelCheck GridWaveCheckLevel { get; private set; }
		public Watt MeterCheckValue { get; private set; }
		public bool RapidCutOff { get; private set; }
		public Volt GridVoltQuality { get; private set; }
		public Volt GridVoltHighS2 { get; private set; }
		public Volt GridVoltLowS2 { get; private set; }
		public TimeSpan GridVoltHighS2Time { get; private set; }
		public TimeSpan GridVoltLowS2Time { get; private set; }
		public Volt GridVoltHighS1 { get; private set; }
		public Volt GridVoltLowS1 { get; private set; }
		public TimeSpan GridVoltHighS1Time { get; private set; }
		public TimeSpan GridVoltLowS1Time { get; private set; }
		public Frequency GridFreqHighS2 { get; private set; }
		public Frequency GridFreqLowS2 { get; private set; }
		public TimeSpan GridFreqHighS2Time { get; private set; }
		public TimeSpan GridFreqLowS2Time { get; private set; }
		public Frequency GridFreqHighS1 { get; private set; }
		public Frequency GridFreqLowS1 { get; private set; }
		public TimeSpan GridFreqHighS1Time { get; private set; }
		public TimeSpan GridFreqLowS1Time { get; private set; }
		public Volt GridVoltRecoverHigh { get; private set; }
		public Volt GridVoltRecoverLow { get; private set; }
		public TimeSpan GridVoltRecoverTime { get; private set; }
		public Frequency GridFreqRecoverHigh { get; private set; }
		public Frequency GridFreqRecoverLow { get; private set; }
		public TimeSpan GridFreqRecoverTime { get; private set; }
		public decimal PointBValue { get; private set; }
		public decimal PointCValue { get; private set; }
		public Volt GridLimitByVolStartVol { get; private set; }
		public decimal GridLimitByVolStartPer { get; private set; }
		public ushort GridLimitByVolSlope { get; private set; }
		public Volt ActiveCurveVolt { get; private set; }
		public Volt DesactiveCurveVolt { get; private set; }
		public bool EnableCurve { get; private set; }
		public TimeSpan BackupStartDly { get; private set; }
		/// <summary>
		/// Unlike the other time-like settings, this one is a raw ushort with no unit type, so its
		/// scale is set only by the caller.
		/// </summary>
		public ushort RecoverTimeEE { get; private set; }
		public Country SafetyCountry { get; private set; }
		public Ohm IsoLimit { get; private set; }
		public decimal BatBMSCurrLmtCoff { get; private set; }
		public bool MeterConnectCheckFlag { get; private set; }
		public MeterConnectStatus MeterConnectStatus { get; private set; }
		public UpsStdVoltType UpsStdVoltType { get; private set; }
		public FunctionStatus FunctionStatus { get; private set; }
		public Volt BattOfflineVoltUnderMin { get; private set; }
		public decimal BattOfflineSOCUnderMin { get; private set; }
		/// <summary>
		/// The constructor passes a plain bool, which converts to bool? implicitly, so an instance
		/// built through it always has a value here even though the property type admits null.
		/// </summary>
		public bool? OnlyNightDischarge { get; private set; }
		/// <summary>
		/// This is also assigned from a non-nullable constructor argument, so it always holds a
		/// value after construction.
		/// </summary>
		public BMSProtocolCode? BMSProtocolCode { get; private set; }
		public ushort? BatString { get; private set; }
	}
}
