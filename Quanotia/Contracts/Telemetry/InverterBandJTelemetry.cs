/*
 * Holds one read-only snapshot of BMS battery readings: version and string count, charge and
 * discharge voltage and current limits, present voltage and current, the BMSBattSoC_0to1 and
 * BMSBattSoH_0to1 decimals, temperature, and warning, alarm and status masks. Every value is
 * passed once through the constructor and is then exposed through get-only properties.
 */
using Newtonsoft.Json;
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry
{	
	/// <summary>
	/// OptOut makes Json.NET write every public property. There is no parameterless constructor, so
	/// Json.NET reads this type through the constructor below and matches each parameter to a
	/// property by name without regard to case. Renaming either side breaks that pairing.
	/// </summary>
	[JsonObject(MemberSerialization.OptOut)]
	public class InverterBandJTelemetry : ITelemetryBand
	{
        public InverterBandJTelemetry(ushort bMSBattVersion, ushort bMSBattStrings, Volt bMSBattChargeVMax, Ampere bMSBattChargeIMax, Volt bMSBattDischargeVMin, Ampere bMSBattDischargeIMax, Volt bMSBattVoltage, Ampere bMSBattCurrent, decimal bMSBattSoC_0to1, decimal bMSBattSoH_0to1, Celsius bMSBattTemperature, BatteryErrorMasks bMSBattWarningCode, BatteryErrorMasks bMSBattAlarmCode, BMSStatusMasks bMSBattStatus)
        {
            BMSBattVersion = bMSBattVersion;
            BMSBattStrings = bMSBattStrings;
            BMSBattChargeVMax = bMSBattChargeVMax;
            BMSBattChargeIMax = bMSBattChargeIMax;
            BMSBattDischargeVMin = bMSBattDischargeVMin;
            BMSBattDischargeIMax = bMSBattDischargeIMax;
            BMSBattVoltage = bMSBattVoltage;
            BMSBattCurrent = bMSBattCurrent;
            // Values are stored exactly as given. Nothing here checks the range of the _0to1
            // decimals, so the caller decides their scale.
            BMSBattSoC_0to1 = bMSBattSoC_0to1;
            BMSBattSoH_0to1 = bMSBattSoH_0to1;
            BMSBattTemperature = bMSBattTemperature;
            BMSBattWarningCode = bMSBattWarningCode;
            BMSBattAlarmCode = bMSBattAlarmCode;
            BMSBattStatus = bMSBattStatus;
        }

        public ushort BMSBattVersion { get; }
        public ushort BMSBattStrings { get; }
        public Volt BMSBattChargeVMax { get; }
        public Ampere BMSBattChargeIMax { get; }
        public Volt BMSBattDischargeVMin { get; }
        public Ampere BMSBattDischargeIMax { get; }
        public Volt BMSBattVoltage { get; }
        public Ampere BMSBattCurrent { get; }
        public decimal BMSBattSoC_0to1 { get; }
        public decimal BMSBattSoH_0to1 { get; }
        public Celsius BMSBattTemperature { get; }
        public BatteryErrorMasks BMSBattWarningCode { get; }
        public BatteryErrorMasks BMSBattAlarmCode { get; }
        public BMSStatusMasks BMSBattStatus { get; }
    }
}
