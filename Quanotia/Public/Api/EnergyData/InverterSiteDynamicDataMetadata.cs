/*
 * Builds the metadata dictionary for a site reading. Each of the fourteen EnergyValueMetadata
 * arguments is stored under a fixed key: a value's property name followed by the suffix Metadata.
 * The first five keys name Phase properties, and the rest name properties of the site-level
 * reading.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.EnergyData
{
   public static class InverterSiteDynamicDataMetadata
   {
      private const string Metadata = "Metadata";

      /// <summary>
      /// Each call creates a new dictionary, but the metadata objects passed in are stored by
      /// reference, and a null argument becomes a null value. Because the initializer calls Add, a
      /// repeated key here would throw ArgumentException at run time; the fourteen literals are all
      /// distinct.
      /// </summary>
      public static Dictionary<string, EnergyValueMetadata> Get(
         EnergyValueMetadata activeExportedPowerInstantaneouskWMetadata,
         EnergyValueMetadata activeImportedPowerInstantaneouskWMetadata,
         EnergyValueMetadata voltageInstantaneousVMetadata,
         EnergyValueMetadata currentInstantaneousAMetadata,
         EnergyValueMetadata powerFactorInstantaneousMinus1to1Metadata,
         EnergyValueMetadata frequencyInstantaneousHzMetadata,
         EnergyValueMetadata batterySoCInstantaneous0to1Metadata,
         EnergyValueMetadata pvPowerInstantaneouskWMetadata,
         EnergyValueMetadata inverterTemperatureCMetadata,
         EnergyValueMetadata batteryPowerNegativeIsChargingkWMetadata,
         EnergyValueMetadata pvAllTimeEnergykWhMetadata,
         EnergyValueMetadata exportAllTimeEnergykWhMetadata,
         EnergyValueMetadata importAllTimeEnergykWhMetadata,
         EnergyValueMetadata loadAllTimeEnergykWhMetadata
      ) => new Dictionary<string, EnergyValueMetadata>
      {
         {"ActiveExportedPowerInstantaneouskWMetadata", activeExportedPowerInstantaneouskWMetadata},
         {"ActiveImportedPowerInstantaneouskWMetadata", activeImportedPowerInstantaneouskWMetadata},
         {"VoltageInstantaneousVMetadata", voltageInstantaneousVMetadata},
         {"CurrentInstantaneousAMetadata", currentInstantaneousAMetadata},
         {"PowerFactorInstantaneousMinus1to1Metadata", powerFactorInstantaneousMinus1to1Metadata},
         {"FrequencyInstantaneousHzMetadata", frequencyInstantaneousHzMetadata},
         {"BatterySoCInstantaneous0to1Metadata", batterySoCInstantaneous0to1Metadata},
         {"PvPowerInstantaneouskWMetadata", pvPowerInstantaneouskWMetadata},
         {"InverterTemperatureCMetadata", inverterTemperatureCMetadata},
         {"BatteryPowerNegativeIsChargingkWMetadata", batteryPowerNegativeIsChargingkWMetadata},
         {"PvAllTimeEnergykWhMetadata", pvAllTimeEnergykWhMetadata},
         {"ExportAllTimeEnergykWhMetadata", exportAllTimeEnergykWhMetadata},
         {"ImportAllTimeEnergykWhMetadata", importAllTimeEnergykWhMetadata},
         {"LoadAllTimeEnergykWhMetadata", loadAllTimeEnergykWhMetadata},
      };
   }
}
