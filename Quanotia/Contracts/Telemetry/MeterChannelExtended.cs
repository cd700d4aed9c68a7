/*
 * Describes one meter channel's electrical readings, with each quantity kept as raw nullable
 * decimals in an AvgMinMax so it serializes directly. Every quantity except impedance and the THD
 * block also has a JsonIgnore Get* property. That property converts the decimals into the matching
 * unit type from Quanotia.Units each time it is read. Because the stored AvgMinMax is read fresh
 * on every call, replacing a quantity later changes what its getter returns.
 */
using System;
using Newtonsoft.Json;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Contracts.Telemetry {
    public class MeterChannelExtended {
        public int ChannelId { get; set; }
        
        public AvgMinMax Voltage { get; set; }

		/// <summary>
		/// Excluded from JSON so only the raw Voltage object is written. Returns null when Voltage
		/// is null. Otherwise each tuple element is null exactly where the matching field is: for
		/// example, Average 230.5 with Min null gives (Volt(230.5), null, ...).
		/// </summary>
		[JsonIgnore]
		public (Volt? AverageVolt, Volt? MinVolt, Volt? MaxVolt, Volt? InstantaneousVolt)? GetVoltage => Voltage == null ? null : (
				AverageVolt: Voltage?.Average == null ? null : new Volt(Voltage.Average.Value),
				MinVolt: Voltage?.Min == null ? null : new Volt(Voltage.Min.Value),
				MaxVolt: Voltage?.Max == null ? null : new Volt(Voltage.Max.Value),
				InstantaneousVolt: Voltage?.Instantaneous == null ? null : new Volt(Voltage.Instantaneous.Value)
				);

		public AvgMinMax Current { get; set; }
        /// <summary>
        /// Same shape as GetVoltage: a null Current gives a null tuple, and otherwise each present
        /// value becomes an Ampere.
        /// </summary>
        [JsonIgnore]
        public (Ampere? AverageAmpere, Ampere? MinAmpere, Ampere? MaxAmpere, Ampere? InstantaneousAmpere)? GetCurrent => Current == null ? null : (
				AverageAmpere: Current?.Average == null ? null : new Ampere(Current.Average.Value),
				MinAmpere: Current?.Min == null ? null : new Ampere(Current.Min.Value),
				MaxAmpere: Current?.Max == null ? null : new Ampere(Current.Max.Value),
				InstantaneousAmpere: Current?.Instantaneous == null ? null : new Ampere(Current.Instantaneous.Value)
				);
		
        public AvgMinMax PowerFactor { get; set; }
        /// <summary>
        /// Power factor has no unit type here, so the four decimals pass through unchanged. The
        /// only difference from reading PowerFactor directly is the outer null when it is missing.
        /// </summary>
        [JsonIgnore]
        public (decimal? AveragePowerFactor, decimal? MinPowerFactor, decimal? MaxPowerFactor, decimal? InstantaneousPowerFactor)? GetPowerFactor => PowerFactor == null ? null : (
				AveragePowerFactor: PowerFactor?.Average, 
				MinPowerFactor: PowerFactor?.Min, 
				MaxPowerFactor: PowerFactor?.Max,
				InstantaneousPowerFactor: PowerFactor?.Instantaneous
				);
		
		public AvgMinMax Frequency { get; set; }
		/// <summary>
		/// Inside this expression, Frequency?.Average refers to the property, while new
		/// Frequency(...) builds the unit type of the same name.
		/// </summary>
		[JsonIgnore]
		public (Frequency? AverageFrequency, Frequency? MinFrequency, Frequency? MaxFrequency, Frequency? InstantaneousFrequency)? GetFrequency => Frequency == null ? null : (
				AverageFrequency: Frequency?.Average == null ? null : new Frequency(Frequency.Average.Value),
				MinFrequency: Frequency?.Min == null ? null : new Frequency(Frequency.Min.Value),
				MaxFrequency: Frequency?.Max == null ? null : new Frequency(Frequency.Max.Value),
				InstantaneousFrequency: Frequency?.Instantaneous == null ? null : new Frequency(Frequency.Instantaneous.Value)
				);

		public AvgMinMax ApparentPower { get; set; }
        /// <summary>
        /// Apparent power maps to VoltAmps, and the two getters below map active power to Watt and
        /// reactive power to VoltAmpsReactive, all with the same null rules.
        /// </summary>
        [JsonIgnore]
        public (VoltAmps? AverageVoltAmps, VoltAmps? MinVoltAmps, VoltAmps? MaxVoltAmps, VoltAmps? InstantaneousVoltAmps)? GetApparentPower => ApparentPower == null ? null : (
				AverageVoltAmps: ApparentPower?.Average == null ? null : new VoltAmps(ApparentPower.Average.Value),
				MinVoltAmps: ApparentPower?.Min == null ? null : new VoltAmps(ApparentPower.Min.Value),
				MaxVoltAmps: ApparentPower?.Max == null ? null : new VoltAmps(ApparentPower.Max.Value),
				InstantaneousVoltAmps: ApparentPower?.Instantaneous == null ? null : new VoltAmps(ApparentPower.Instantaneous.Value)
				);
		
        public AvgMinMax ActivePower { get; set; }
        [JsonIgnore]
        public (Watt? AverageWatt, Watt? MinWatt, Watt? MaxWatt, Watt? InstantaneousWatt)? GetActivePower => ActivePower == null ? null : (
				AverageWatt: ActivePower?.Average == null ? null : new Watt(ActivePower.Average.Value),
				MinWatt: ActivePower?.Min == null ? null : new Watt(ActivePower.Min.Value),
				MaxWatt: ActivePower?.Max == null ? null : new Watt(ActivePower.Max.Value),
				InstantaneousWatt: ActivePower?.Instantaneous == null ? null : new Watt(ActivePower.Instantaneous.Value)
				);
		
        public AvgMinMax ReactivePower { get; set; }
        [JsonIgnore]
        public (VoltAmpsReactive? AverageVoltAmpsReactive, VoltAmpsReactive? MinVoltAmpsReactive, VoltAmpsReactive? MaxVoltAmpsReactive, VoltAmpsReactive? InstantaneousVoltAmpsReactive)? GetReactivePower => ReactivePower == null ? null : (
				AverageVoltAmpsReactive: ReactivePower?.Average == null ? null : new VoltAmpsReactive(ReactivePower.Average.Value),
				MinVoltAmpsReactive: ReactivePower?.Min == null ? null : new VoltAmpsReactive(ReactivePower.Min.Value),
				MaxVoltAmpsReactive: ReactivePower?.Max == null ? null : new VoltAmpsReactive(ReactivePower.Max.Value),
				InstantaneousVoltAmpsReactive: ReactivePower?.Instantaneous == null ? null : new VoltAmpsReactive(ReactivePower.Instantaneous.Value)
			);
		
		/// <summary>
		/// Stored as a bare decimal, with no average, minimum and maximum spread and no typed
		/// getter.
		/// </summary>
		public decimal? AverageImpedance { get; set; }
        
        public MeterChannelThd ThdMeasurements { get; set; }
        
        /// <summary>
        /// Used for an index value in an array
        /// </summary>
        public int Index { get; set; }
    }
}
