/*
 * Holds one inverter reading of twelve nullable values covering grid flow, electrical quality,
 * battery, PV and temperature, plus a builder for the matching metadata dictionary. The internal
 * GetMetadata wraps twelve bools in EnergyValueMetadata objects and passes them to
 * InverterNodeDynamicDataMetadata.Get. That method returns a new dictionary keyed by each value's
 * name with "Metadata" appended, and it can be used for DynamicDataMetadata on inverter static
 * data. Unlike HouseDynamicData, every value property here has a public setter.
 */
using Newtonsoft.Json;
using Quanotia.Public.Metadata;
using System;
using System.Collections.Generic;

namespace Quanotia.Public.Api.EnergyData
{
    public class InverterNodeDynamicData
    : EnergyNodeDynamicData
    {
        /// <summary>
        /// Stores each value unchanged. A null means the value is absent from this reading. No
        /// range or sign checks are made, so a SoC outside 0 to 1 or a negative temperature is kept
        /// as given.
        /// </summary>
        public InverterNodeDynamicData(
            DateTime timestampUtc,
            decimal? activeExportedPowerInstantaneouskW,
            decimal? reactiveExportedPowerInstantaneouskW,
            decimal? activeImportedPowerInstantaneouskW,
            decimal? reactiveImportedPowerInstantaneouskW,
            decimal? voltageInstantaneousV,
            decimal? currentInstantaneousA,
            decimal? powerFactorInstantaneousMinus1to1,
            decimal? frequencyInstantaneousHz,
            decimal? batterySoCInstantaneous0to1,
            decimal? pvPowerInstantaneouskW,
            decimal? inverterTemperatureC,
            decimal? batteryPowerNegativeIsChargingkW)
            : base(timestampUtc)
        {
            ActiveExportedPowerInstantaneouskW = activeExportedPowerInstantaneouskW;
            ReactiveExportedPowerInstantaneouskW = reactiveExportedPowerInstantaneouskW;
            ActiveImportedPowerInstantaneouskW = activeImportedPowerInstantaneouskW;
            ReactiveImportedPowerInstantaneouskW = reactiveImportedPowerInstantaneouskW;
            VoltageInstantaneousV = voltageInstantaneousV;
            CurrentInstantaneousA = currentInstantaneousA;
            PowerFactorInstantaneousMinus1to1 = powerFactorInstantaneousMinus1to1;
            FrequencyInstantaneousHz = frequencyInstantaneousHz;
            BatterySoCInstantaneous0to1 = batterySoCInstantaneous0to1;
            PvPowerInstantaneouskW = pvPowerInstantaneouskW;
            InverterTemperatureC = inverterTemperatureC;
            BatteryPowerNegativeIsChargingkW = batteryPowerNegativeIsChargingkW;
        }

        [MelreRa("Power to Grid")]
        public decimal? ActiveExportedPowerInstantaneouskW { get; set; }

        public decimal? ReactiveExportedPowerInstantaneouskW { get; set; }

        [MelreRa("Power from Grid")]
        public decimal? ActiveImportedPowerInstantaneouskW { get; set; }

        public decimal? ReactiveImportedPowerInstantaneouskW { get; set; }
        public decimal? VoltageInstantaneousV { get; set; }
        public decimal? CurrentInstantaneousA { get; set; }
        public decimal? PowerFactorInstantaneousMinus1to1 { get; set; }
        public decimal? FrequencyInstantaneousHz { get; set; }

        [MelreRa("Battery SOC")]
        public decimal? BatterySoCInstantaneous0to1 { get; set; }

        /// <summary>
        /// Read-only alias that returns PvPowerInstantaneouskW, so serializers that include both
        /// properties write the same value twice.
        /// </summary>
        [MelreRa("PV Power")]
        public decimal? PvPowerkW { get => PvPowerInstantaneouskW; }

        [MelreRa("PV Power")]
        public decimal? PvPowerInstantaneouskW { get; set; }

        [MelreRa("Inverter Temperature")]
        public decimal? InverterTemperatureC { get; set; }

        /// <summary>
        /// The name sets the sign convention: negative means charging. The value is stored as
        /// given, without any flipping of its sign.
        /// </summary>
        [MelreRa("Battery energy for discharge")]
        [MelreRa("Battery energy for charge")]
        public decimal? BatteryPowerNegativeIsChargingkW { get; set; }

        /// <summary>
        /// Internal, so only code in this assembly can build metadata this way. Argument order
        /// alone maps each bool to its key; for example, passing true as the ninth argument sets
        /// Measured on "BatterySoCInstantaneous0to1Metadata".
        /// </summary>
        internal static Dictionary<string, EnergyValueMetadata> GetMetadata(
            bool activeExportedPowerInstantaneouskWMeasured, bool reactiveExportedPowerInstantaneouskWMeasured,
            bool activeImportedPowerInstantaneouskWMeasured, bool reactiveImportedPowerInstantaneouskWMeasured,
            bool voltageInstantaneousVMeasured, bool currentInstantaneousAMeasured,
            bool powerFactorInstantaneousMinus1to1Measured, bool frequencyInstantaneousHzMeasured,
            bool batterySoCInstantaneous0to1Measured, bool pvPowerInstantaneouskWMeasured,
            bool inverterTemperatureCMeasured, bool batteryPowerNegativeIsChargingkWMeasured)
        {
            // Creates one new EnergyValueMetadata per flag, in the same order as the parameters,
            // for the twelve-argument Get.
            return InverterNodeDynamicDataMetadata.Get(
                new EnergyValueMetadata(activeExportedPowerInstantaneouskWMeasured),
                new EnergyValueMetadata(reactiveExportedPowerInstantaneouskWMeasured),
                new EnergyValueMetadata(activeImportedPowerInstantaneouskWMeasured),
                new EnergyValueMetadata(reactiveImportedPowerInstantaneouskWMeasured),
                new EnergyValueMetadata(voltageInstantaneousVMeasured),
                new EnergyValueMetadata(currentInstantaneousAMeasured),
                new EnergyValueMetadata(powerFactorInstantaneousMinus1to1Measured),
                new EnergyValueMetadata(frequencyInstantaneousHzMeasured),
                new EnergyValueMetadata(batterySoCInstantaneous0to1Measured),
                new EnergyValueMetadata(pvPowerInstantaneouskWMeasured),
                new EnergyValueMetadata(inverterTemperatureCMeasured),
                new EnergyValueMetadata(batteryPowerNegativeIsChargingkWMeasured));
        }
    }

    /// <summary>
    /// Public builder for the twelve-entry inverter metadata dictionary from ready-made
    /// EnergyValueMetadata objects.
    /// </summary>
    public static class InverterNodeDynamicDataMetadata
    {
        const string Metadata = "Metadata";

        public static Dictionary<string, EnergyValueMetadata> Get(
            EnergyValueMetadata activeExportedPowerInstantaneouskWMetadata,
            EnergyValueMetadata reactiveExportedPowerInstantaneouskWMetadata,
            EnergyValueMetadata activeImportedPowerInstantaneouskWMetadata,
            EnergyValueMetadata reactiveImportedPowerInstantaneouskWMetadata,
            EnergyValueMetadata voltageInstantaneousVMetadata,
            EnergyValueMetadata currentInstantaneousAMetadata,
            EnergyValueMetadata powerFactorInstantaneousMinus1to1Metadata,
            EnergyValueMetadata frequencyInstantaneousHzMetadata,
            EnergyValueMetadata batterySoCInstantaneous0to1Metadata,
            EnergyValueMetadata pvPowerInstantaneouskWMetadata,
            EnergyValueMetadata inverterTemperatureCMetadata,
            EnergyValueMetadata batteryPowerNegativeIsChargingkWMetadata
            )
        {
            // Returns a new dictionary on each call. The keys are fixed strings and must be
            // changed by hand if a property name changes. Null arguments are kept as null values.
            return new Dictionary<string, EnergyValueMetadata>()
            {
                { "ActiveExportedPowerInstantaneouskWMetadata", activeExportedPowerInstantaneouskWMetadata },
                { "ReactiveExportedPowerInstantaneouskWMetadata", reactiveExportedPowerInstantaneouskWMetadata },
                { "ActiveImportedPowerInstantaneouskWMetadata",  activeImportedPowerInstantaneouskWMetadata },
                { "ReactiveImportedPowerInstantaneouskWMetadata", reactiveImportedPowerInstantaneouskWMetadata },
                { "VoltageInstantaneousVMetadata", voltageInstantaneousVMetadata },
                { "CurrentInstantaneousAMetadata", currentInstantaneousAMetadata },
                { "PowerFactorInstantaneousMinus1to1Metadata", powerFactorInstantaneousMinus1to1Metadata },
                { "FrequencyInstantaneousHzMetadata", frequencyInstantaneousHzMetadata },
                { "BatterySoCInstantaneous0to1Metadata", batterySoCInstantaneous0to1Metadata },
                { "PvPowerInstantaneouskWMetadata", pvPowerInstantaneouskWMetadata },
                { "InverterTemperatureCMetadata", inverterTemperatureCMetadata },
                { "BatteryPowerNegativeIsChargingkWMetadata", batteryPowerNegativeIsChargingkWMetadata },
            };
        }
    }
}
