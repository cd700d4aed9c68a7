/*
 * Builds the public energy snapshot of an inverter site from raw telemetry in three schema
 * versions, 2_0, 2_19 and 2_21. Each Make* method wraps a single dynamic-data record from the
 * matching MakeDynamic* method, plus an inverter node and a house node. Each MakeDynamic* method
 * reads the SystemStatus, splits grid power into exported and imported phase values and scales kWh
 * totals up to typed watt-hours. It then hands everything to the matching MakeDynamicData* method,
 * which scales to kilo units and rounds to three decimals. All members are static and hold no
 * shared state, so the methods can be called in any order.
 */
namespace Quanotia.Api.EnergyData
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Quanotia.Contracts.Telemetry.SystemStatus;
    using Quanotia.Contracts.ViewModels;
    using Quanotia.Public.Api;
    using Quanotia.Public.Api.EnergyData;
    using Quanotia.Public.Api.Schedule;
    using QuanotiaPowerModeDto = Quanotia.Public.Api.EnergyData.QuanotiaPowerModeDto;
    using Quanotia.Units;
    using Quanotia.Utils;

    /// <summary>
    /// Version-specific entry points sit alongside the shared helpers they use; 2_19 and 2_21 add
    /// per-string PV data and battery data on top of the 2_0 fields.
    /// </summary>
    public static class InverterSiteFactory
    {
        /// <summary>
        /// Returns the metadata map for site dynamic data by passing fourteen fixed positional
        /// flags to InverterSiteDynamicData.GetMetadata; keep their order in step with that
        /// method's parameter list.
        /// </summary>
        public static Dictionary<string, EnergyValueMetadata> GetSiteDynamicDataMetadata()
        {
            return InverterSiteDynamicData.GetMetadata(
                true,
                true,
                true,
                true,
                true,
                true,
                false,
                false,
                true,
                false,
                false,
                true,
                true,
                false);
        }


        /// <summary>
        /// Sums nullable values but returns null only when every item is null or the sequence is
        /// empty. While the running sum is null, the next value is taken as it is; once a value has
        /// been seen, later nulls count as 0. Example: [null, 2, null, 3] goes null, 2, 2, 5;
        /// [null, null] stays null.
        /// </summary>
        public static double? AllNullPresevingSum(IEnumerable<double?> items)
        {
            return items.Aggregate((double?)null, (sum, v) => sum != null ? (sum + (v ?? 0)) : v);
        }

        /// <summary>
        /// Converts one phase's typed readings into the public Phase shape. Each null input stays
        /// null, so a missing reading never becomes a zero.
        /// </summary>
        internal static Phase GetPhase(
            PhaseId id,
            Units.Watt? activeExportedPowerInstantaneousW,
            Units.Watt? activeImportedPowerInstantaneousW,
            Units.Volt? voltageInstantaneousV,
            Units.Ampere? currentInstantaneousA,
            decimal? powerFactorInstantaneousMinus1to1)
        {
            // Power is passed as kilo-scale decimals with three places; voltage and current below
            // use the base unit.
            var ape = activeExportedPowerInstantaneousW?.AsDecimal(Units.Watt.Kilo, 3);
            var api = activeImportedPowerInstantaneousW?.AsDecimal(Units.Watt.Kilo, 3);
            var v = voltageInstantaneousV?.AsDecimal(Units.Volt.Unit, 3);
            var a = currentInstantaneousA?.AsDecimal(Units.Ampere.Unit, 3);
            // Math.Round without a mode rounds midpoints to even, so 0.9875 becomes 0.988 and
            // 0.9865 becomes 0.986.
            var pf = powerFactorInstantaneousMinus1to1 == null ? null : (decimal?)Math.Round(powerFactorInstantaneousMinus1to1.Value, 3);
            return new Phase(id, ape, api, v, a, pf);
        }


        /// <summary>
        /// Returns null when there is no grid block at all, and a one-phase list from the grid
        /// totals when no per-phase entries exist. Otherwise it returns one Phase per non-null
        /// per-phase entry.
        /// </summary>
        private static List<Phase> GetPhases(Contracts.Telemetry.Telemetries inputs)
        {
            var systemStatus = inputs?.SystemStatus;
            var grid = systemStatus?.Grid;
            // Null here, rather than an empty list, tells callers that no grid data was reported.
            if (grid == null) return null;

            // A phase list that is absent or holds only null entries is treated the same, and the
            // aggregate grid values stand in as phase A.
            if (grid.Phases == null || !grid.Phases.Where(p=> p != null).Any())
            {
                var phases = new List<Phase>();

                // Signed grid power is split into two non-negative values: P = 500 gives exported
                // 500 and imported 0, P = -300 gives exported 0 and imported 300, and a null P
                // gives null for both.
                phases.Add(GetPhase(
                    PhaseId.A,
                    (Units.Watt?)BelowZeroOrZero((decimal?)grid?.P),
                    (Units.Watt?)AbsOfBelowZeroOrZero((decimal?)grid?.P),
                    (Units.Volt?)grid?.V,
                    (Units.Ampere?)grid?.I,
                     (decimal?)grid?.PowerFactor));
                return phases;
            }
            
            // The PhaseId comes from the entry's position before nulls are dropped, so [null, p1,
            // p2] yields ids (PhaseId)1 and (PhaseId)2. A position past the declared members still
            // casts, because C# enums accept any underlying value.
            return grid.Phases.Select((phase, i) => phase == null ? null :
                GetPhase(
                    (PhaseId)i,
                    (Units.Watt?)BelowZeroOrZero(phase.P),
                    (Units.Watt?)AbsOfBelowZeroOrZero(phase.P),
                    (Units.Volt?)phase.V,
                    (Units.Ampere?)phase.I,
                    phase.PowerFactor)).Where(p => p != null).ToList();
        }

        /// <summary>
        /// Returns null without a SystemStatus. With one, the mode and its power are each null when
        /// the Inverter block is missing.
        /// </summary>
        private static QuanotiaPowerModeDto GetPowerMode(SystemStatus systemStatus)
        => systemStatus != null
            ? new QuanotiaPowerModeDto(Get(systemStatus.Inverter?.InverterMode), (int?)systemStatus.Inverter?.InverterModePower)
            : null;
            
        /// <summary>
        /// Keeps zero and positive values and turns negatives into 0, for example 500 to 500 and
        /// -300 to 0; GetPhases uses it for exported power.
        /// </summary>
        private static decimal? BelowZeroOrZero(decimal? v) => v == null ? null : v >= 0 ? v : 0;
        /// <summary>
        /// Returns the magnitude of a negative value and 0 otherwise, for example -300 to 300 and
        /// 500 to 0; GetPhases uses it for imported power.
        /// </summary>
        private static decimal? AbsOfBelowZeroOrZero(decimal? v) => v == null ? (decimal?)null : v < 0 ? Math.Abs(v.Value) : 0;

        /// <summary>
        /// Maps the telemetry inverter mode onto the public enum one member at a time, and null
        /// maps to null. Any value without an arm throws NotImplementedException, so a new
        /// telemetry mode needs an arm here or snapshot building fails for every site reporting it.
        /// </summary>
        private static InverterModeValuePublic? Get(SystemStatusEnums.InverterModeValue? inverterMode)
        => inverterMode switch
        {
            null => (InverterModeValuePublic?)null,
            SystemStatusEnums.InverterModeValue.NoMode => InverterModeValuePublic.NoMode,
            SystemStatusEnums.InverterModeValue.Auto => InverterModeValuePublic.Auto,
            SystemStatusEnums.InverterModeValue.ChargeBattery => InverterModeValuePublic.ChargeBattery,
            SystemStatusEnums.InverterModeValue.DischargeBattery => InverterModeValuePublic.DischargeBattery,
            SystemStatusEnums.InverterModeValue.ImportPower => InverterModeValuePublic.ImportPower,
            SystemStatusEnums.InverterModeValue.ExportPower => InverterModeValuePublic.ExportPower,
            SystemStatusEnums.InverterModeValue.Conserve => InverterModeValuePublic.Conserve,
            SystemStatusEnums.InverterModeValue.Offgrid => InverterModeValuePublic.Offgrid,
            SystemStatusEnums.InverterModeValue.Hibernate => InverterModeValuePublic.Hibernate,
            SystemStatusEnums.InverterModeValue.BuyPower => InverterModeValuePublic.BuyPower,
            SystemStatusEnums.InverterModeValue.SellPower => InverterModeValuePublic.SellPower,
            SystemStatusEnums.InverterModeValue.ForceChargeBattery => InverterModeValuePublic.ForceChargeBattery,
            SystemStatusEnums.InverterModeValue.ForceDischargeBattery => InverterModeValuePublic.ForceDischargeBattery,
            SystemStatusEnums.InverterModeValue.Stop => InverterModeValuePublic.Stop,
            _ => throw new NotImplementedException(),
        };

        /// <summary>
        /// Assembles the 2_0 snapshot: one dynamic record, then the inverter node followed by the
        /// house node. The battery count comes from the desired BatteryManagerSettings, and the
        /// software version is the whole SoftwareVersion as text.
        /// </summary>
        public static InverterSiteEnergyData Make2_0(
            string id,
            InverterSiteStaticData staticData,
            DynamicDataInputsDto dynamicInputs,
            DesiredAndReported desiredAndReported,
            InverterIdentityCard identityCard,
            string publicModelNumber)
        {
            return new InverterSiteEnergyData(
                id,
                staticData,
                new List<InverterSiteDynamicData> 
                {
                    MakeDynamic2_0(dynamicInputs)
                },
                new List<IEnergyNode>
                {
                    InverterNodeFactory.Make2_0(dynamicInputs, desiredAndReported?.Desired?.BatteryManagerSettings?.BatteryCount, publicModelNumber, identityCard?.SoftwareVersion?.ToString(), identityCard?.FirmwareVersion),
                    HouseNodeFactory.Make(dynamicInputs?.SystemStatus)
                }
            );
        }

        /// <summary>
        /// Collects the 2_0 readings from the telemetry and passes them to MakeDynamicData.
        /// SystemStatus may be null, but inputs itself must not be, because PublicSiteId and
        /// SiteStatus are read from it without a null check.
        /// </summary>
        public static InverterSiteDynamicData MakeDynamic2_0(DynamicDataInputsDto inputs) {
            // Telemetry totals arrive in kWh and are multiplied by this factor into typed
            // watt-hours; MakeDynamicData scales them back to kilo units.
            var whPerKWh = 1000;
            var systemStatus = inputs?.SystemStatus;

            // In 2_0, battery power comes from this summary; the later versions take it from
            // GetBatteryData instead.
            var battery = SystemStatusHelper.GetBatterySummary(systemStatus);

            var siteId = inputs.PublicSiteId;
            // Without a telemetry date the timestamp falls back to the Unix epoch in UTC, so the
            // value is never null.
            var timestampUtc = systemStatus?.Date ?? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            var phases = GetPhases(inputs);

            var frequencyInstantaneousHz = (Frequency?)systemStatus?.Grid?.F;
            var batterySoCInstantaneous0to1 = InverterNodeFactory.GetSoc0to1(systemStatus);

            // PV power adds the site's own PV to any third-party inverter and is null only when
            // both are missing; 3000 W and null give 3000 W.
            var pvPowerInstantaneousW = (Watt?)AllNullPresevingSum(new[] { systemStatus?.PV?.P, systemStatus?.ThirdPartyInverter?.P });
           
       
            var inverterTemperatureC = 
                (decimal?)systemStatus?.Inverter?.Temperature;
            var batteryPowerNegativeIsChargingW = (Watt?)battery?.P;

            // Example: PV total 12.5 kWh and third-party null give 12.5, times 1000, so 12500 Wh.
            // A null sum stays null through the multiply.
            var pvAllTimeEnergyWh = (WattHour?)(AllNullPresevingSum(new[] { systemStatus?.PV?.AllTimeTotalE, systemStatus?.ThirdPartyInverter?.AllTimeTotalE }) * 1000);
            // A missing grid or load total leaves each of these null, because lifted
            // multiplication of null gives null.
            var exportAllTimeEnergyWh = (WattHour?)((decimal?)systemStatus?.Grid?.AllTimeTotalExportE * whPerKWh);
            var importAllTimeEnergyWh = (WattHour?)((decimal?)systemStatus?.Grid?.AllTimeTotalImportE * whPerKWh);
            var loadAllTimeEnergyWh = (WattHour?)((decimal?)systemStatus?.Load?.AllTimeTotalE * whPerKWh);
            
            var status = inputs.SiteStatus;

            // The inverter list has one entry, named by serial number or "Unknown" when there is
            // no serial; with no SystemStatus at all the list is null.
            return MakeDynamicData(
                siteId,
                timestampUtc,
                phases,
                frequencyInstantaneousHz,
                batterySoCInstantaneous0to1,
                pvPowerInstantaneousW,
                inverterTemperatureC,
                batteryPowerNegativeIsChargingW,
                status,
                pvAllTimeEnergyWh,
                exportAllTimeEnergyWh,
                importAllTimeEnergyWh,
                loadAllTimeEnergyWh,
                systemStatus != null
                    ? new List<InverterSiteDynamicDataSingleInverter>
                        {
                            new InverterSiteDynamicDataSingleInverter(
                                systemStatus?.Inverter?.InverterSN ?? "Unknown",
                                GetPowerMode(systemStatus)
                                )
                        }
                    : null
                );
        }
        
        /// <summary>
        /// Assembles the 2_19 snapshot. It differs from 2_0 in how the battery count is chosen and
        /// in passing the RossVersionNumber as the software version.
        /// </summary>
        public static InverterSiteEnergyData2_19 Make2_19(
            string id,
            InverterSiteStaticData staticData,
            DynamicDataInputsDto dynamicInputs,
            DesiredAndReported desiredAndReported,
            InverterIdentityCard identityCard,
            string publicModelNumber)
        {
            // Gen3 is decided from the software's version number; only Gen3 sites read the battery
            // count from the SettingsV2 dictionary.
            var isGen3 = new RossVersion(identityCard?.SoftwareVersion?.RossVersionNumber?.ToString()).IsEmsGen3;
            var batteryCountRaw = 0;
            object batteryCountInRealLife = null;
            // The result is a nullable bool that is null when any link in the chain is missing,
            // hence the comparison with true below.
            var batteryCountFound = desiredAndReported?.Desired?.SettingsV2?.BatteryManagerSettings?.TryGetValue("BatteryCount", out batteryCountInRealLife);
            if (batteryCountFound == true && batteryCountInRealLife != null)
            {
                // The stored value is an object parsed through its text; "2" gives 2, and a value
                // that fails to parse leaves 0, which sends the count back to the legacy setting.
                int.TryParse(batteryCountInRealLife.ToString(), out batteryCountRaw);
            }

            // The dictionary count is used only for Gen3 sites when it is above zero; otherwise
            // the legacy BatteryManagerSettings.BatteryCount is passed, and it may be null.
            return new InverterSiteEnergyData2_19(
                id,
                staticData,
                new List<InverterSiteDynamicData2_19>
                {
                    MakeDynamic2_19(dynamicInputs)
                },
                new List<IEnergyNode>
                {
                    InverterNodeFactory.Make2_19(dynamicInputs, isGen3 && batteryCountRaw > 0 ? batteryCountRaw : desiredAndReported?.Desired?.BatteryManagerSettings?.BatteryCount, publicModelNumber, identityCard?.SoftwareVersion?.RossVersionNumber?.ToString(), identityCard?.FirmwareVersion),
                    HouseNodeFactory.Make(dynamicInputs?.SystemStatus)
                }
            );
        }
        
        /// <summary>
        /// Like MakeDynamic2_0, and with the same non-null precondition on inputs, but it adds
        /// per-string PV data and takes battery data from InverterNodeFactory.GetBatteryData.
        /// </summary>
        public static InverterSiteDynamicData2_19 MakeDynamic2_19(DynamicDataInputsDto inputs) {
            var whPerKWh = 1000;
            var systemStatus = inputs?.SystemStatus;
            // Null strings are skipped. A string's missing current or voltage becomes 0, not null,
            // and its power is given in kilo units with three decimals, so 2500 W gives 2.5.
            var pvs = systemStatus?.PV?.PVs.Where(pv => pv != null).Select(pv => new PVStringData( (decimal?)pv.I ?? 0, (decimal?)pv.V ?? 0, pv.P == null ? 0 : ((Units.Watt)pv.P.Value).AsDecimal(Units.Watt.Kilo, 3))).ToList();
            // The first tuple item is used as battery power, and the second is passed through as
            // the BatteryData record.
            var (pvBattery, battery) = InverterNodeFactory.GetBatteryData(inputs);
            var siteId = inputs.PublicSiteId;
            var timestampUtc = systemStatus?.Date ?? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            var phases = GetPhases(inputs);

            var frequencyInstantaneousHz = (Frequency?)systemStatus?.Grid?.F;
            var batterySoCInstantaneous0to1 = InverterNodeFactory.GetSoc0to1(systemStatus);

            var pvPowerInstantaneousW = (Watt?)AllNullPresevingSum(new[] { systemStatus?.PV?.P, systemStatus?.ThirdPartyInverter?.P });
        
            var inverterTemperatureC = 
                (decimal?)systemStatus?.Inverter?.Temperature;
            // Battery power here comes from GetBatteryData, not from the battery summary used in
            // 2_0.
            var batteryPowerNegativeIsChargingW = pvBattery;

            var pvAllTimeEnergyWh = (WattHour?)(AllNullPresevingSum(new[] { systemStatus?.PV?.AllTimeTotalE, systemStatus?.ThirdPartyInverter?.AllTimeTotalE }) * 1000);
            var exportAllTimeEnergyWh = (WattHour?)((decimal?)systemStatus?.Grid?.AllTimeTotalExportE * whPerKWh);
            var importAllTimeEnergyWh = (WattHour?)((decimal?)systemStatus?.Grid?.AllTimeTotalImportE * whPerKWh);
            var loadAllTimeEnergyWh = (WattHour?)((decimal?)systemStatus?.Load?.AllTimeTotalE * whPerKWh);
            var status = inputs.SiteStatus;

            // Same arguments as the 2_0 path, with the PV strings and battery record added at the
            // end.
            return MakeDynamicData2_19(
                siteId,
                timestampUtc,
                phases,
                frequencyInstantaneousHz,
                batterySoCInstantaneous0to1,
                pvPowerInstantaneousW,
                inverterTemperatureC,
                batteryPowerNegativeIsChargingW,
                status,
                pvAllTimeEnergyWh,
                exportAllTimeEnergyWh,
                importAllTimeEnergyWh,
                loadAllTimeEnergyWh,
                systemStatus != null
                    ? new List<InverterSiteDynamicDataSingleInverter>
                        {
                            new InverterSiteDynamicDataSingleInverter(
                                systemStatus?.Inverter?.InverterSN ?? "Unknown",
                                GetPowerMode(systemStatus))
                        }
                    : null, 
                pvs, 
                battery
                );
        }

        /// <summary>
        /// Assembles the 2_21 snapshot. The battery count always comes from the legacy
        /// BatteryManagerSettings, with no Gen3 check, while the inverter node is still built by
        /// InverterNodeFactory.Make2_19.
        /// </summary>
        public static InverterSiteEnergyData2_21 Make2_21(
            string id,
            InverterSiteStaticData staticData,
            DynamicDataInputsDto dynamicInputs,
            DesiredAndReported desiredAndReported,
            InverterIdentityCard identityCard,
            string publicModelNumber)
        {
            return new InverterSiteEnergyData2_21(
                id,
                staticData,
                new List<InverterSiteDynamicData2_21>
                {
                    MakeDynamic2_21(dynamicInputs)
                },
                new List<IEnergyNode>
                {
                    InverterNodeFactory.Make2_19(dynamicInputs, desiredAndReported?.Desired?.BatteryManagerSettings?.BatteryCount, publicModelNumber, identityCard?.SoftwareVersion?.RossVersionNumber?.ToString(), identityCard?.FirmwareVersion),
                    HouseNodeFactory.Make(dynamicInputs?.SystemStatus)
                }
            );
        }
        
        /// <summary>
        /// Extends the 2_19 readings with all-time battery charge and discharge energy; inputs must
        /// be non-null for the same reason as in the other versions.
        /// </summary>
        public static InverterSiteDynamicData2_21 MakeDynamic2_21(DynamicDataInputsDto inputs) {
            var whPerKWh = 1000;
            var systemStatus = inputs?.SystemStatus;
            // Strings are built as in 2_19: nulls are dropped, missing current or voltage becomes
            // 0, and power is given in kilo units.
            var pvs = systemStatus?.PV?.PVs
                .Where(pv => pv != null)
                .Select(pv =>
                    new PVStringData((decimal?)pv.I ?? 0, (decimal?)pv.V ?? 0,
                        pv.P == null ? 0 : ((Units.Watt)pv.P.Value).AsDecimal(Units.Watt.Kilo, 3))).ToList();
            var (pvBattery, battery) = InverterNodeFactory.GetBatteryData(inputs);
            var siteId = inputs.PublicSiteId;
            var timestampUtc = systemStatus?.Date ?? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            var phases = GetPhases(inputs);

            var frequencyInstantaneousHz = (Frequency?)systemStatus?.Grid?.F;
            var batterySoCInstantaneous0to1 = InverterNodeFactory.GetSoc0to1(systemStatus);

            var pvPowerInstantaneousW = (Watt?)AllNullPresevingSum(new[] { systemStatus?.PV?.P, systemStatus?.ThirdPartyInverter?.P });
            var inverterTemperatureC = (decimal?)systemStatus?.Inverter?.Temperature;
            var batteryPowerNegativeIsChargingW = pvBattery;

            var pvAllTimeEnergyWh = (WattHour?)(AllNullPresevingSum(new[] { systemStatus?.PV?.AllTimeTotalE, systemStatus?.ThirdPartyInverter?.AllTimeTotalE }) * 1000);
            var exportAllTimeEnergyWh = (WattHour?)((decimal?)systemStatus?.Grid?.AllTimeTotalExportE * whPerKWh);
            var importAllTimeEnergyWh = (WattHour?)((decimal?)systemStatus?.Grid?.AllTimeTotalImportE * whPerKWh);
            var loadAllTimeEnergyWh = (WattHour?)((decimal?)systemStatus?.Load?.AllTimeTotalE * whPerKWh);
            // Battery totals are in kWh and are scaled to Wh like the grid and load totals: 3.2
            // kWh gives 3200 Wh, and a null total or missing Battery block stays null.
            var batteryChargeAllTimeEnergyWh = (WattHour?)(systemStatus?.Battery?.TotalChargingEnergykWh * whPerKWh);
            var batteryDischargeAllTimeEnergyWh = (WattHour?)(systemStatus?.Battery?.TotalDischargingEnergykWh * whPerKWh);
            var status = inputs.SiteStatus;

            // Arguments are positional and many share a type, so a swapped pair compiles without
            // error; keep the order in step with MakeDynamicData2_21.
            return MakeDynamicData2_21(
                siteId,
                timestampUtc,
                phases,
                frequencyInstantaneousHz,
                batterySoCInstantaneous0to1,
                pvPowerInstantaneousW,
                inverterTemperatureC,
                batteryPowerNegativeIsChargingW,
                status,
                pvAllTimeEnergyWh,
                exportAllTimeEnergyWh,
                importAllTimeEnergyWh,
                loadAllTimeEnergyWh,
                batteryChargeAllTimeEnergyWh,
                batteryDischargeAllTimeEnergyWh,
                systemStatus != null
                    ? new List<InverterSiteDynamicDataSingleInverter>
                        {
                            new InverterSiteDynamicDataSingleInverter(
                                systemStatus?.Inverter?.InverterSN ?? "Unknown",
                                GetPowerMode(systemStatus))
                        }
                    : null, 
                pvs, 
                battery);
        }

        /// <summary>
        /// Turns the typed 2_0 readings into the decimals the public record holds. Frequency uses
        /// the base unit, power and energy use kilo units, all to three decimals, and temperature,
        /// status and inverters pass through unchanged.
        /// </summary>
        internal static InverterSiteDynamicData MakeDynamicData(
            string siteId,
            DateTime timestampUtc,
            List<Phase> phases,
            Frequency? frequencyInstantaneousHz,
            decimal? batterySoCInstantaneous0to1,
            Watt? pvPowerInstantaneousW,
            decimal? inverterTemperatureC,
            Watt? batteryPowerNegativeIsChargingW,
            SiteStatus status,
            WattHour? pvAllTimeEnergyWh,
            WattHour? exportAllTimeEnergyWh,
            WattHour? importAllTimeEnergyWh,
            WattHour? loadAllTimeEnergyWh,
            List<InverterSiteDynamicDataSingleInverter> inverters)
        {
            // Energy goes back from Wh to kilo units here, so 12500 Wh becomes 12.5; each null
            // input stays null.
            return new InverterSiteDynamicData(
                siteId,
                timestampUtc,
                phases,
                frequencyInstantaneousHz?.AsDecimal(Frequency.Unit, 3),
                batterySoCInstantaneous0to1 == null ? null : (decimal?)Math.Round(batterySoCInstantaneous0to1.Value, 3),
                pvPowerInstantaneousW?.AsDecimal(Watt.Kilo, 3),
                inverterTemperatureC,
                batteryPowerNegativeIsChargingW?.AsDecimal(Watt.Kilo, 3),
                pvAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                exportAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                importAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                loadAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                status,
                inverters);
        }

        /// <summary>
        /// Does the same conversions as MakeDynamicData and passes the PV strings and battery
        /// record through unchanged.
        /// </summary>
        internal static InverterSiteDynamicData2_19 MakeDynamicData2_19(
            string siteId,
            DateTime timestampUtc,
            List<Phase> phases,
            Frequency? frequencyInstantaneousHz,
            decimal? batterySoCInstantaneous0to1,
            Watt? pvPowerInstantaneousW,
            decimal? inverterTemperatureC,
            Watt? batteryPowerNegativeIsChargingW,
            SiteStatus status,
            WattHour? pvAllTimeEnergyWh,
            WattHour? exportAllTimeEnergyWh,
            WattHour? importAllTimeEnergyWh,
            WattHour? loadAllTimeEnergyWh,
            List<InverterSiteDynamicDataSingleInverter> inverters,
            List<PVStringData> pvs,
            BatteryData battery)
        {
            // Several neighbouring arguments are nullable decimals, so the order must match the
            // constructor exactly or values land in the wrong fields.
            return new InverterSiteDynamicData2_19(
                siteId,
                timestampUtc,
                phases,
                frequencyInstantaneousHz?.AsDecimal(Frequency.Unit, 3),
                batterySoCInstantaneous0to1 == null ? null : (decimal?)Math.Round(batterySoCInstantaneous0to1.Value, 3),
                pvPowerInstantaneousW?.AsDecimal(Watt.Kilo, 3),
                inverterTemperatureC,
                batteryPowerNegativeIsChargingW?.AsDecimal(Watt.Kilo, 3),
                pvAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                exportAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                importAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                loadAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                status,
                inverters,
                pvs,
                battery);
        }

        /// <summary>
        /// Does the same conversions as MakeDynamicData2_19 and adds the battery charge and
        /// discharge totals in kilo units.
        /// </summary>
        internal static InverterSiteDynamicData2_21 MakeDynamicData2_21(
            string siteId,
            DateTime timestampUtc,
            List<Phase> phases,
            Frequency? frequencyInstantaneousHz,
            decimal? batterySoCInstantaneous0to1,
            Watt? pvPowerInstantaneousW,
            decimal? inverterTemperatureC,
            Watt? batteryPowerNegativeIsChargingW,
            SiteStatus status,
            WattHour? pvAllTimeEnergyWh,
            WattHour? exportAllTimeEnergyWh,
            WattHour? importAllTimeEnergyWh,
            WattHour? loadAllTimeEnergyWh,
            WattHour? batteryChargeAllTimeEnergyWh,
            WattHour? batteryDischargeAllTimeEnergyWh,
            List<InverterSiteDynamicDataSingleInverter> inverters,
            List<PVStringData> pvs,
            BatteryData battery)
        {
            // Example: charge 3200 Wh becomes 3.2 and discharge null stays null; the two totals
            // sit after the load total and before status.
            return new InverterSiteDynamicData2_21(
                siteId,
                timestampUtc,
                phases,
                frequencyInstantaneousHz?.AsDecimal(Frequency.Unit, 3),
                batterySoCInstantaneous0to1 == null ? null : (decimal?)Math.Round(batterySoCInstantaneous0to1.Value, 3),
                pvPowerInstantaneousW?.AsDecimal(Watt.Kilo, 3),
                inverterTemperatureC,
                batteryPowerNegativeIsChargingW?.AsDecimal(Watt.Kilo, 3),
                pvAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                exportAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                importAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                loadAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                batteryChargeAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                batteryDischargeAllTimeEnergyWh?.AsDecimal(WattHour.Kilo, 3),
                status,
                inverters,
                pvs,
                battery);
        }
    }
}
