/*
 * Carries one timestamped reading of an inverter site: per-phase values, site-wide instantaneous
 * figures, all-time energy counters, a status and the site's inverters. The main constructor
 * stores every argument as given, and the copy constructor feeds another instance's values back
 * through it. GetMetadata wraps fourteen measured-or-not flags in EnergyValueMetadata objects and
 * hands them, in order, to InverterSiteDynamicDataMetadata.Get, which files each one under a fixed
 * key.
 */
using System.Collections.Generic;
using Quanotia.Public.Metadata;

namespace Quanotia.Public.Api.EnergyData
{   
   public class InverterSiteDynamicData : EnergyNodeDynamicData
   {
      /// <summary>
      /// The timestamp goes to the base class and every other argument lands in the matching
      /// property without checks, so null lists and null readings stay null. Most parameters are
      /// consecutive decimal? values, so two of them passed in the wrong order still compile.
      /// </summary>
      public InverterSiteDynamicData(
         string siteId,
         System.DateTime timestampUtc,
         List<Phase> phases,
         decimal? frequencyInstantaneousHz,
         decimal? batterySoCInstantaneous0to1,
         decimal? pvPowerInstantaneouskW,
         decimal? inverterTemperatureC,
         decimal? batteryPowerNegativeIsChargingkW,
         decimal? pvAllTimeEnergykWh,
         decimal? exportAllTimeEnergykWh,
         decimal? importAllTimeEnergykWh,
         decimal? loadAllTimeEnergykWh,
         SiteStatus status,
         List<InverterSiteDynamicDataSingleInverter> inverters
      ) : base(timestampUtc)
      {
         SiteId = siteId;
         Phases = phases;
         FrequencyInstantaneousHz = frequencyInstantaneousHz;
         BatterySoCInstantaneous0to1 = batterySoCInstantaneous0to1;
         PvPowerInstantaneouskW = pvPowerInstantaneouskW;
         InverterTemperatureC = inverterTemperatureC;
         BatteryPowerNegativeIsChargingkW = batteryPowerNegativeIsChargingkW;
         PvAllTimeEnergykWh = pvAllTimeEnergykWh;
         ExportAllTimeEnergykWh = exportAllTimeEnergykWh;
         ImportAllTimeEnergykWh = importAllTimeEnergykWh;
         LoadAllTimeEnergykWh = loadAllTimeEnergykWh;
         Status = status;
         Inverters = inverters;
      }

      /// <summary>
      /// This is a shallow copy: Phases and Inverters end up as the same List instances as in b, so
      /// adding to or removing from either list shows through both objects.
      /// </summary>
      public InverterSiteDynamicData(InverterSiteDynamicData b) : this(b.SiteId, b.TimestampUtc, b.Phases, b.FrequencyInstantaneousHz, b.BatterySoCInstantaneous0to1, b.PvPowerInstantaneouskW, b.InverterTemperatureC, b.BatteryPowerNegativeIsChargingkW, b.PvAllTimeEnergykWh, b.ExportAllTimeEnergykWh, b.ImportAllTimeEnergykWh, b.LoadAllTimeEnergykWh, b.Status, b.Inverters) { }

      /// <summary>
      /// SiteId is fixed at construction, while every other value here can be reassigned later.
      /// </summary>
      public string SiteId { get; }

      public List<Phase> Phases { get; set; }
      public decimal? FrequencyInstantaneousHz { get; set; }

      [MelreRa("Battery SOC")]
      public decimal? BatterySoCInstantaneous0to1 { get; set; }

      [MelreRa("PV Power")]
      public decimal? PvPowerInstantaneouskW { get; set; }

      [MelreRa("Inverter Temperature")]
      public decimal? InverterTemperatureC { get; set; }

      /// <summary>
      /// The attribute appears twice on one property, which C# allows only when MelreRa permits
      /// multiple use. The name's rule that negative means charging is checked nowhere here.
      /// </summary>
      [MelreRa("Battery energy for discharge"), MelreRa("Battery energy for charge")]
      public decimal? BatteryPowerNegativeIsChargingkW { get; set; }

      [MelreRa("PV generation")]
      public decimal? PvAllTimeEnergykWh { get; set; }

      [MelreRa("Energy to Grid")]
      public decimal? ExportAllTimeEnergykWh { get; set; }

      [MelreRa("Energy from Grid")]
      public decimal? ImportAllTimeEnergykWh { get; set; }

      [MelreRa("Load")]
      public decimal? LoadAllTimeEnergykWh { get; set; }

      [MelreRa("System Status")]
      public SiteStatus Status { get; set; }

      public List<InverterSiteDynamicDataSingleInverter> Inverters { get; set; }

      /// <summary>
      /// Argument order is the only link between a flag and its key, because each bool is wrapped
      /// in a new EnergyValueMetadata and passed by position. Swapping two flags mislabels both
      /// without a compile error. For example, if true is passed only as the seventh flag, only the
      /// BatterySoCInstantaneous0to1Metadata entry is built from true.
      /// </summary>
      public static Dictionary<string, EnergyValueMetadata>
         GetMetadata(
            bool activeExportedPowerInstantaneouskWMeasured,
            bool activeImportedPowerInstantaneouskWMeasured,
            bool voltageInstantaneousVMeasured,
            bool currentInstantaneousAMeasured,
            bool powerFactorInstantaneousMinus1to1Measured,
            bool frequencyInstantaneousHzMeasured,
            bool batterySoCInstantaneous0to1Measured,
            bool pvPowerInstantaneouskWMeasured,
            bool inverterTemperatureCMeasured,
            bool batteryPowerNegativeIsChargingkWMeasured,
            bool pvAllTimeEnergykWhMeasured,
            bool exportAllTimeEnergykWhMeasured,
            bool importAllTimeEnergykWhMeasured,
            bool loadAllTimeEnergykWhMeasured
         ) =>
         InverterSiteDynamicDataMetadata.Get(
            new EnergyValueMetadata(activeExportedPowerInstantaneouskWMeasured),
            new EnergyValueMetadata(activeImportedPowerInstantaneouskWMeasured),
            new EnergyValueMetadata(voltageInstantaneousVMeasured),
            new EnergyValueMetadata(currentInstantaneousAMeasured),
            new EnergyValueMetadata(powerFactorInstantaneousMinus1to1Measured),
            new EnergyValueMetadata(frequencyInstantaneousHzMeasured),
            new EnergyValueMetadata(batterySoCInstantaneous0to1Measured),
            new EnergyValueMetadata(pvPowerInstantaneouskWMeasured),
            new EnergyValueMetadata(inverterTemperatureCMeasured),
            new EnergyValueMetadata(batteryPowerNegativeIsChargingkWMeasured),
            new EnergyValueMetadata(pvAllTimeEnergykWhMeasured),
            new EnergyValueMetadata(exportAllTimeEnergykWhMeasured),
            new EnergyValueMetadata(importAllTimeEnergykWhMeasured),
            new EnergyValueMetadata(loadAllTimeEnergykWhMeasured)
         );
   }
}
