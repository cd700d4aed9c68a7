/*
 * Holds one house-load reading made of six nullable electrical values, plus a builder for the
 * matching metadata dictionary. HouseDynamicData.Get turns six bools into EnergyValueMetadata
 * objects and passes them to HouseDynamicDataMetadata.Get. That method keys each object by its
 * value name with "Metadata" appended. The resulting dictionary has the same type as
 * EnergyNodeStaticData.DynamicDataMetadata.
 */
using Quanotia.Public.Metadata;
using System;
using System.Collections.Generic;

namespace Quanotia.Public.Api.EnergyData
{
    public class HouseDynamicData
        : EnergyNodeDynamicData
    {
        /// <summary>
        /// Every measurement may be null, so a reading can carry any subset of values. The
        /// constructor stores the values unchanged and applies no range checks, even where a name
        /// suggests a range, such as -1 to 1.
        /// </summary>
        public HouseDynamicData(DateTime timestampUtc, decimal? activeImportedPowerInstantaneouskW,
            decimal? reactiveImportedPowerInstantaneouskW, decimal? voltageInstantaneousV,
            decimal? currentInstantaneousA, decimal? powerFactorInstantaneousMinus1to1,
            decimal? frequencyInstantaneousHz)
            : base(timestampUtc)
        {
            ActiveImportedPowerInstantaneouskW = activeImportedPowerInstantaneouskW;
            ReactiveImportedPowerInstantaneouskW = reactiveImportedPowerInstantaneouskW;
            VoltageInstantaneousV = voltageInstantaneousV;
            CurrentInstantaneousA = currentInstantaneousA;
            PowerFactorInstantaneousMinus1to1 = powerFactorInstantaneousMinus1to1;
            FrequencyInstantaneousHz = frequencyInstantaneousHz;
        }

        public decimal? ActiveImportedPowerInstantaneouskW { get; }
        public decimal? ReactiveImportedPowerInstantaneouskW { get; }
        public decimal? VoltageInstantaneousV { get; }
        public decimal? CurrentInstantaneousA { get; }
        public decimal? PowerFactorInstantaneousMinus1to1 { get; }
        public decimal? FrequencyInstantaneousHz { get; }

        /// <summary>
        /// The parameters are all bools, so argument order is the only thing that maps each flag to
        /// its key. For example, Get(true, false, true, true, false, true) yields
        /// "ReactiveImportedPowerInstantaneouskWMetadata" with Measured false and
        /// "VoltageInstantaneousVMetadata" with Measured true.
        /// </summary>
        public static Dictionary<string, EnergyValueMetadata> Get(
            bool activeImportedPowerInstantaneouskWMeasured,
            bool reactiveImportedPowerInstantaneouskWMeasured,
            bool voltageInstantaneousVMeasured,
            bool currentInstantaneousAMeasured,
            bool powerFactorInstantaneousMinus1to1Measured,
            bool frequencyInstantaneousHzMeasured)
        {
            // Creates a separate EnergyValueMetadata for each flag, so no instance is shared
            // between keys.
            return HouseDynamicDataMetadata.Get(new EnergyValueMetadata(activeImportedPowerInstantaneouskWMeasured),
                new EnergyValueMetadata(reactiveImportedPowerInstantaneouskWMeasured),
                new EnergyValueMetadata(voltageInstantaneousVMeasured),
                new EnergyValueMetadata(currentInstantaneousAMeasured),
                new EnergyValueMetadata(powerFactorInstantaneousMinus1to1Measured),
                new EnergyValueMetadata(frequencyInstantaneousHzMeasured));
        }
    }

    /// <summary>
    /// Builds the six-entry metadata dictionary from ready-made EnergyValueMetadata objects, for
    /// callers that already have them.
    /// </summary>
    public static class HouseDynamicDataMetadata
    {
        const string Metadata = "Metadata";
        public static Dictionary<string, EnergyValueMetadata> Get(
            EnergyValueMetadata activeImportedPowerInstantaneouskWMetadata,
            EnergyValueMetadata reactiveImportedPowerInstantaneouskWMetadata,
            EnergyValueMetadata voltageInstantaneousVMetadata,
            EnergyValueMetadata currentInstantaneousAMetadata,
            EnergyValueMetadata powerFactorInstantaneousMinus1to1Metadata,
            EnergyValueMetadata frequencyInstantaneousHzMetadata)
        {
            // Returns a new dictionary on each call. The keys are fixed strings, so renaming a
            // property does not update its key. A null argument is stored as a null value, not
            // omitted.
            return new Dictionary<string, EnergyValueMetadata>()
            {
                { "ActiveImportedPowerInstantaneouskWMetadata",  activeImportedPowerInstantaneouskWMetadata },
                { "ReactiveImportedPowerInstantaneouskWMetadata", reactiveImportedPowerInstantaneouskWMetadata },
                { "VoltageInstantaneousVMetadata", voltageInstantaneousVMetadata },
                { "CurrentInstantaneousAMetadata", currentInstantaneousAMetadata },
                { "PowerFactorInstantaneousMinus1to1Metadata", powerFactorInstantaneousMinus1to1Metadata },
                { "FrequencyInstantaneousHzMetadata", frequencyInstantaneousHzMetadata }
            };
        }
    }
}
