/*
 * Builds inverter energy nodes and battery breakdowns from a system-status snapshot. Make2_0 and
 * Make2_19 follow one path: take the status from the inputs, derive the battery model list and
 * serial number, attach static data with fixed metadata, then add a single dynamic reading built
 * by Make or MakeWithFixedSignAndScale. Both helpers turn nullable unit values into rounded
 * decimals, and GetSoc0to1 rescales percentage SoC to a fraction. GetBatteryData separately
 * assembles battery power with cabinet and module details. Missing status parts mostly become
 * nulls, empty lists or defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Public.Api.EnergyData;
using Quanotia.Units;

namespace Quanotia.Api.EnergyData
{
    internal static class InverterNodeFactory
    {
        public const string HouseLoadType = "Houseload";
        public const string SiteType = "Site";
        public const string InverterType = "Inverter";


        public static IEnergyNode Make2_0(
            DynamicDataInputsDto dynamicInputs,
            int? batteryCount,
            string modelName,
            string softwareVersion,
            string firmwareVersion)
        {
            var systemStatus = dynamicInputs?.SystemStatus;
            var batteryModels = new List<string>();
            // A null or non-positive batteryCount leaves the list empty. When positive, a missing
            // status or battery block gives "Unknown" for the first slot.
            if (batteryCount > 0)
            {
                // Only the first slot can carry a reported model; for batteryCount 3 the list is
                // the status model (or "Unknown") followed by two "Unknown" entries, so its length
                // always equals batteryCount.
                batteryModels.Add(systemStatus?.Battery?.BatteryModel ?? "Unknown");
                if (batteryCount > 1)
                {
                    batteryModels.AddRange(Enumerable.Range(0, batteryCount.Value - 1).Select(i => "Unknown"));
                }
            }

            // The serial number serves both as the node identifier and inside the static data, so
            // a missing inverter block leaves both null.
            var identifier = systemStatus?.Inverter?.InverterSN;

            var staticData = new InverterNodeStaticData(
                systemStatus?.Inverter?.InverterSN,
                modelName,
                batteryModels.Count,
                batteryModels.ToArray(),
                softwareVersion,
                firmwareVersion,
                GetDynamicDataMetadata());

            var dynamicDataList = new List<EnergyNodeDynamicData>();

            // The Unix epoch in UTC stands in for the timestamp when the status or its date is
            // absent. The seven nulls after it are readings this status does not supply, and
            // GetBatterySummary is evaluated twice, once for the null check and once for the
            // value.
            dynamicDataList.Add(
                Make(
                    systemStatus?.Date ?? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    systemStatus?.Grid?.F == null ? null : (Frequency?)(decimal)systemStatus.Grid.F.Value,
                    GetSoc0to1(systemStatus),
                    systemStatus?.PV?.P == null ? null : (Watt?)systemStatus.PV.P.Value,
                    systemStatus?.Inverter?.Temperature == null ? null : (decimal?)systemStatus.Inverter.Temperature.Value,
                    SystemStatusHelper.GetBatterySummary(systemStatus)?.P == null ? null : (Watt?)SystemStatusHelper.GetBatterySummary(systemStatus).P.Value));

            // Each node built here holds exactly one dynamic-data entry; the last argument is
            // passed as null.
            return new EnergyNode(identifier, staticData, dynamicDataList, null);
        }

        /// <summary>
        /// Produces the same static data and inputs as Make2_0; the only difference is that the
        /// dynamic reading goes through MakeWithFixedSignAndScale instead of Make.
        /// </summary>
        public static IEnergyNode Make2_19(
            DynamicDataInputsDto dynamicInputs,
            int? batteryCount,
            string modelName,
            string softwareVersion,
            string firmwareVersion)
        {
            var systemStatus = dynamicInputs?.SystemStatus;


            var batteryModels = new List<string>();
            // Same rule as Make2_0: a null or non-positive count gives an empty list, otherwise
            // the first slot takes the reported model or "Unknown" and the rest are "Unknown".
            if (batteryCount > 0)
            {
                batteryModels.Add(systemStatus?.Battery?.BatteryModel ?? "Unknown");
                if (batteryCount > 1)
                {
                    batteryModels.AddRange(Enumerable.Range(0, batteryCount.Value - 1).Select(i => "Unknown"));
                }
            }

            var identifier = systemStatus?.Inverter?.InverterSN;

            var staticData = new InverterNodeStaticData(
                systemStatus?.Inverter?.InverterSN,
                modelName,
                batteryModels.Count,
                batteryModels.ToArray(),
                softwareVersion,
                firmwareVersion,
                GetDynamicDataMetadata());

            var dynamicDataList = new List<EnergyNodeDynamicData>();

            // Epoch fallback and the seven null readings match Make2_0, so both versions report
            // the same set of measured fields.
            dynamicDataList.Add(
                MakeWithFixedSignAndScale(
                    systemStatus?.Date ?? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    systemStatus?.Grid?.F == null ? null : (Frequency?)(decimal)systemStatus.Grid.F.Value,
                    GetSoc0to1(systemStatus),
                    systemStatus?.PV?.P == null ? null : (Watt?)systemStatus.PV.P.Value,
                    systemStatus?.Inverter?.Temperature == null ? null : (decimal?)systemStatus.Inverter.Temperature.Value,
                    SystemStatusHelper.GetBatterySummary(systemStatus)?.P == null ? null : (Watt?)SystemStatusHelper.GetBatterySummary(systemStatus).P.Value));

            return new EnergyNode(identifier, staticData, dynamicDataList, null);
        }

        /// <summary>
        /// Marks as measured the readings the status supplies to Make2_0 and Make2_19: frequency,
        /// SoC, PV power, temperature and battery power.
        /// </summary>
        private static Dictionary<string, EnergyValueMetadata> GetDynamicDataMetadata()
        {
            // Seven false flags followed by five true ones mirror the argument layout used by
            // Make2_0 and Make2_19, which pass seven nulls and then five status values after the
            // timestamp.
            return InverterNodeDynamicData.GetMetadata(
                false,
                false,
                false,
                false,
                false,
                false,
                false,
                true,
                true,
                true,
                true,
                true);
        }

        // Converts 0-100 SoC to 0-1.
        public static decimal? GetSoc0to1(SystemStatus? systemStatus)
        {
            // A missing status, battery block or SoC yields null rather than zero.
            var soc0to100 = systemStatus?.Battery?.SoC == null ? null : (decimal?)systemStatus.Battery.SoC.Value;
            return GetSoc0to1(soc0to100);
        }

        /// <summary>
        /// Divides by 100 and rounds to two places with decimal Math.Round, which rounds midpoints
        /// to even: 87.456 gives 0.87, and 50.5 gives 0.505, which rounds to 0.50. Values above 100
        /// or below 0 are not clamped.
        /// </summary>
        internal static decimal? GetSoc0to1(decimal? soc0to100) => soc0to100 == null ? null : Math.Round(soc0to100.Value / 100m, 2);

        /// <summary>
        /// Returns battery power in watts, left unconverted, alongside a BatteryData summary.
        /// Cabinet, voltage type and modules all come from the same status, with the per-module
        /// figures taken from the battery summary.
        /// </summary>
        internal static (Watt? PowerW, BatteryData? Data) GetBatteryData(DynamicDataInputsDto inputs)
        {
            var systemStatus = inputs?.SystemStatus;
            var summaryStatus = SystemStatusHelper.GetBatterySummary(systemStatus);

            var batteryCabinetDatas = new List<BatteryCabinetData>();
            var bc = systemStatus?.BatteryCabinet;
            if (bc != null)
            {
                // At most one cabinet entry is produced. Only a fan status of Off maps to Off;
                // every other status value maps to On.
                batteryCabinetDatas.Add(
                    new BatteryCabinetData(
                        bc.Temperature == null ? null : (decimal?)bc.Temperature.Value,
                        bc.FanState switch
                        {
                            SystemStatusEnums.Status.Off => BatteryCabinetFanState.Off,
                            _ => BatteryCabinetFanState.On,
                        }));
            }

            // A null summary or null type gives Unknown; any enum value beyond HV, LV and Unknown
            // throws InvalidOperationException.
            var batteryVoltageType = summaryStatus?.BatteryVoltageType switch
            {
                null => BatteryVoltageType.Unknown,
                Quanotia.Contracts.Configuration.BatteryVoltageType.HV => BatteryVoltageType.HV,
                Quanotia.Contracts.Configuration.BatteryVoltageType.LV => BatteryVoltageType.LV,
                Quanotia.Contracts.Configuration.BatteryVoltageType.Unknown => BatteryVoltageType.Unknown,
                _ => throw new InvalidOperationException()
            };

            // Null module entries are skipped, so this list can be shorter than numberOfModules,
            // which counts the raw Batteries list including nulls. When the summary or its
            // Batteries list is null, moduleDatas is null instead of empty.
            var moduleDatas = summaryStatus?.Batteries?.Where(module => module != null)
                .Select(module => new BatteryModuleData(
                         module.I == null ? null : (decimal?)module.I.Value,
                         module.V == null ? null : (decimal?)module.V.Value,
                         module.P == null ? null : (decimal?)((Watt)module.P.Value).AsDecimal(Watt.Kilo, 3),
                         GetSoc0to1(module.SoC == null ? null : (decimal?)module.SoC.Value)))
                .ToList();

            var batteryData = new BatteryData(
                currentNegativeIsChargingA: summaryStatus?.I == null ? null : (decimal?)summaryStatus.I.Value,
                voltageV: summaryStatus?.V == null ? null : (decimal?)summaryStatus.V.Value,
                batteryVoltageType,
                numberOfModules: summaryStatus?.Batteries?.Count ?? 0,
                batteryCabinetDatas,
                modules: moduleDatas);

            // Taken from the same summary as the other battery fields, so it is null whenever the
            // summary or its power is missing.
            var batteryPowerW = summaryStatus?.P == null ? null : (Watt?)summaryStatus.P.Value;

            return (batteryPowerW, batteryData);
        }


        /// <summary>
        /// Each nullable input stays null; otherwise power values go through AsDecimal with
        /// Watt.Kilo at three decimals, voltage, current and frequency through AsDecimal with their
        /// base unit at three decimals, and power factor and SoC through Math.Round to three
        /// places. Inverter temperature is passed on unchanged, without rounding.
        /// </summary>
        internal static InverterNodeDynamicData Make(
            DateTime timestampUtc,
            Watt? activeExportedPowerInstantaneousW,
            Watt? reactiveExportedPowerInstantaneousW,
            Watt? activeImportedPowerInstantaneousW,
            Watt? reactiveImportedPowerInstantaneousW,
            Volt? voltageInstantaneousV,
            Ampere? currentInstantaneousA,
            decimal? powerFactorInstantaneousMinus1to1,
            Frequency? frequencyInstantaneousHz,
            decimal? batterySoCInstantaneous0to1,
            Watt? pvPowerInstantaneousW,
            decimal? inverterTemperatureC,
            Watt? batteryPowerNegativeIsChargingW)
        {
            return new InverterNodeDynamicData(
                timestampUtc,
                activeExportedPowerInstantaneousW == null ? null : (decimal?)activeExportedPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                reactiveExportedPowerInstantaneousW == null ? null : (decimal?)reactiveExportedPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                activeImportedPowerInstantaneousW == null ? null : (decimal?)activeImportedPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                reactiveImportedPowerInstantaneousW == null ? null : (decimal?)reactiveImportedPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                voltageInstantaneousV == null ? null : (decimal?)voltageInstantaneousV.Value.AsDecimal(Volt.Unit, 3),
                currentInstantaneousA == null ? null : (decimal?)currentInstantaneousA.Value.AsDecimal(Ampere.Unit, 3),
                powerFactorInstantaneousMinus1to1 == null ? null : (decimal?)Math.Round(powerFactorInstantaneousMinus1to1.Value, 3),
                frequencyInstantaneousHz == null ? null : (decimal?)frequencyInstantaneousHz.Value.AsDecimal(Frequency.Unit, 3),
                batterySoCInstantaneous0to1 == null ? null : (decimal?)Math.Round(batterySoCInstantaneous0to1.Value, 3),
                pvPowerInstantaneousW == null ? null : (decimal?)pvPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                inverterTemperatureC,
                batteryPowerNegativeIsChargingW == null ? null : (decimal?)batteryPowerNegativeIsChargingW.Value.AsDecimal(Watt.Kilo, 3));
        }

        /// <summary>
        /// Performs the same per-field conversion as Make: nulls stay null, power uses
        /// AsDecimal(Watt.Kilo, 3), voltage, current and frequency use their base unit at three
        /// decimals, and power factor and SoC are rounded to three places. It is the conversion
        /// Make2_19 uses.
        /// </summary>
        internal static InverterNodeDynamicData MakeWithFixedSignAndScale(
            DateTime timestampUtc,
            Watt? activeExportedPowerInstantaneousW,
            Watt? reactiveExportedPowerInstantaneousW,
            Watt? activeImportedPowerInstantaneousW,
            Watt? reactiveImportedPowerInstantaneousW,
            Volt? voltageInstantaneousV,
            Ampere? currentInstantaneousA,
            decimal? powerFactorInstantaneousMinus1to1,
            Frequency? frequencyInstantaneousHz,
            decimal? batterySoCInstantaneous0to1,
            Watt? pvPowerInstantaneousW,
            decimal? inverterTemperatureC,
            Watt? batteryPowerNegativeIsChargingW)
        {
            return new InverterNodeDynamicData(
                timestampUtc,
                activeExportedPowerInstantaneousW == null ? null : (decimal?)activeExportedPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                reactiveExportedPowerInstantaneousW == null ? null : (decimal?)reactiveExportedPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                activeImportedPowerInstantaneousW == null ? null : (decimal?)activeImportedPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                reactiveImportedPowerInstantaneousW == null ? null : (decimal?)reactiveImportedPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                voltageInstantaneousV == null ? null : (decimal?)voltageInstantaneousV.Value.AsDecimal(Volt.Unit, 3),
                currentInstantaneousA == null ? null : (decimal?)currentInstantaneousA.Value.AsDecimal(Ampere.Unit, 3),
                powerFactorInstantaneousMinus1to1 == null ? null : (decimal?)Math.Round(powerFactorInstantaneousMinus1to1.Value, 3),
                frequencyInstantaneousHz == null ? null : (decimal?)frequencyInstantaneousHz.Value.AsDecimal(Frequency.Unit, 3),
                batterySoCInstantaneous0to1 == null ? null : (decimal?)Math.Round(batterySoCInstantaneous0to1.Value, 3),
                pvPowerInstantaneousW == null ? null : (decimal?)pvPowerInstantaneousW.Value.AsDecimal(Watt.Kilo, 3),
                inverterTemperatureC,
                batteryPowerNegativeIsChargingW == null ? null : (decimal?)batteryPowerNegativeIsChargingW.Value.AsDecimal(Watt.Kilo, 3));
        }
    }
}
