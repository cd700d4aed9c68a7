/*
 * Records one reading of a three-phase meter: per-phase voltage and current; per-phase and total
 * active, reactive and apparent power and power factor; frequency; and two cumulative energy
 * totals, plus a meter type and a status flag. Each physical value is typed by its unit, so
 * active, reactive and apparent power cannot be swapped without a compile error, while the four
 * power factors are bare decimals. The constructor only copies values and computes nothing.
 */
namespace Quanotia.Contracts.Telemetry
{
	using Newtonsoft.Json;
using Quanotia.Units;

	[JsonObject(MemberSerialization.OptOut)]
	public class InverterBandETelemetry : ITelemetryBand
	{
		/// <summary>
		/// Totals are stored as passed and are neither derived from nor checked against the phase
		/// values, so inconsistent figures from a caller come back out unchanged.
		/// </summary>
		public InverterBandETelemetry(ACRMeterType aCRMeterType, bool meterStatus2, Volt phaseAVoltage, Volt phaseBVoltage, Volt phaseCVoltage, Ampere phaseACurrent, Ampere phaseBCurrent, Ampere phaseCCurrent, Watt phaseAActivePower, Watt phaseBActivePower, Watt phaseCActivePower, Watt totalActivePower, VoltAmpsReactive phaseAReactivePower, VoltAmpsReactive phaseBReactivePower, VoltAmpsReactive phaseCReactivePower, VoltAmpsReactive totalReactivePower, VoltAmps phaseAApparentPower, VoltAmps phaseBApparentPower, VoltAmps phaseCApparentPower, VoltAmps totalApparentPower, decimal phaseAPowerFactor, decimal phaseBPowerFactor, decimal phaseCPowerFactor, decimal totalPowerFactor, Frequency frequency, WattHour eTotalSell, WattHour eTotalBuy)
		{
			this.ACRMeterType = aCRMeterType;
			this.MeterStatus2 = meterStatus2;
			this.PhaseAVoltage = phaseAVoltage;
			this.PhaseBVoltage = phaseBVoltage;
			this.PhaseCVoltage = phaseCVoltage;
			this.PhaseACurrent = phaseACurrent;
			this.PhaseBCurrent = phaseBCurrent;
			this.PhaseCCurrent = phaseCCurrent;
			this.PhaseAActivePower = phaseAActivePower;
			this.PhaseBActivePower = phaseBActivePower;
			this.PhaseCActivePower = phaseCActivePower;
			this.TotalActivePower = totalActivePower;
			this.PhaseAReactivePower = phaseAReactivePower;
			this.PhaseBReactivePower = phaseBReactivePower;
			this.PhaseCReactivePower = phaseCReactivePower;
			this.TotalReactivePower = totalReactivePower;
			this.PhaseAApparentPower = phaseAApparentPower;
			this.PhaseBApparentPower = phaseBApparentPower;
			this.PhaseCApparentPower = phaseCApparentPower;
			this.TotalApparentPower = totalApparentPower;
			// Power factors are bare decimals with no range check, so their sign and scale are
			// whatever the caller supplies.
			this.PhaseAPowerFactor = phaseAPowerFactor;
			this.PhaseBPowerFactor = phaseBPowerFactor;
			this.PhaseCPowerFactor = phaseCPowerFactor;
			this.TotalPowerFactor = totalPowerFactor;
			this.Frequency = frequency;
			// Sell and buy energy are kept as two separate WattHour values rather than one signed
			// net figure, so each direction keeps its own total.
			this.ETotalSell = eTotalSell;
			this.ETotalBuy = eTotalBuy;
		}

		public ACRMeterType ACRMeterType { get; private set; }
		public bool MeterStatus2 { get; private set; }
		public Volt PhaseAVoltage { get; private set; }
		public Volt PhaseBVoltage { get; private set; }
		public Volt PhaseCVoltage { get; private set; }
		public Ampere PhaseACurrent { get; private set; }
		public Ampere PhaseBCurrent { get; private set; }
		public Ampere PhaseCCurrent { get; private set; }
		public Watt PhaseAActivePower { get; private set; }
		public Watt PhaseBActivePower { get; private set; }
		public Watt PhaseCActivePower { get; private set; }
		public Watt TotalActivePower { get; private set; }
		public VoltAmpsReactive PhaseAReactivePower { get; private set; }
		public VoltAmpsReactive PhaseBReactivePower { get; private set; }
		public VoltAmpsReactive PhaseCReactivePower { get; private set; }
		public VoltAmpsReactive TotalReactivePower { get; private set; }
		public VoltAmps PhaseAApparentPower { get; private set; }
		public VoltAmps PhaseBApparentPower { get; private set; }
		public VoltAmps PhaseCApparentPower { get; private set; }
		public VoltAmps TotalApparentPower { get; private set; }
		public decimal PhaseAPowerFactor { get; private set; }
		public decimal PhaseBPowerFactor { get; private set; }
		public decimal PhaseCPowerFactor { get; private set; }
		public decimal TotalPowerFactor { get; private set; }
		public Frequency Frequency { get; private set; }
		public WattHour ETotalSell { get; private set; }
		public WattHour ETotalBuy { get; private set; }
	}
}
