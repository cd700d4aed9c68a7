/*
 * Turns one raw system-status report from a Gen2 hybrid site into a snapshot of typed,
 * unit-carrying values that cannot change after construction. Construction goes only through
 * FromStatus, which throws on a null report, or OrNull, which returns null instead. The private
 * constructor then reads each section in turn (identity, clocks, software version, grid, PV
 * strings, batteries, loads, inverter mode, errors) and sets every get-only property once. Missing
 * readings mostly become zero quantities rather than nulls. A few optional parts stay null when
 * absent: the battery views, the third-party inverter, the battery cabinet and the inverter mode
 * powers.
 */
using NodaTime;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Implements both IRbSmartHybridSnapshot and ISiteSnapshot, so one object serves callers of
    /// either interface; all of its state is fixed by the constructor.
    /// </summary>
    public class Gen2SiteSnapshot : IRbSmartHybridSnapshot, ISiteSnapshot
    {
        /// <summary>
        /// Names given to the two load circuits; Circuits always holds Main first and Backup
        /// second.
        /// </summary>
        public const string MAIN_CIRCUIT_NAME = "Main";
        public const string BACKUP_CIRCUIT_NAME = "Backup";

        /// <summary>
        /// Precondition: ss must be non-null. The check comes first so that no section is read from
        /// a missing report.
        /// </summary>
        private Gen2SiteSnapshot(Telemetry.SystemStatus.SystemStatus ss)
        {
            if (ss == null)
            {
                throw new ArgumentNullException(nameof(ss));
            }

            //Identification
            SerialNumber = ss.Inverter?.InverterSN;
            ModelName = ss.Inverter?.ModelName;
            FirmwareVersion = ss.Inverter?.FirmwareVersion;

            //Time
            Timestamp = Instant.FromUnixTimeSeconds(ss.Epoch);
            // The local timestamp needs both the board's wall-clock time and a time-zone id. If
            // either is missing, or the id is unknown to the host, TimestampLocal is null, while
            // Timestamp is always set from the epoch seconds.
            TimestampLocal = Translate(ss.OuijaBoard?.WindowsTime, ss.OuijaBoard?.TimeZone);

            //ROSS versions come in all sorts of shapes and forms.
            //We want to be able to at least introspect version numbers for comparison etc.
            //Here we try to arrive at some standard output format from such garbles as "ROSS v5,0,0 080824"
            var rossSWVersion = ss.OuijaBoard?.SoftwareVersion?.Replace("ROSS v", "").Replace(", ", ".").Replace(",", ".").Trim().Split(' ')[0]; //"5.0.0" - trailing date dropped
            if (!String.IsNullOrEmpty(rossSWVersion))
            {
                // Strips anything left that is not a digit or a dot, e.g. a trailing letter in
                // "5.0.0b" leaves "5.0.0".
                rossSWVersion = System.Text.RegularExpressions.Regex.Replace(rossSWVersion, "[^0-9.]", ""); //"5.0.0" - better
            }
            if (!System.Version.TryParse(rossSWVersion, out var versionNumber))
            {
                //it didn't parse in any shape or form
                versionNumber = new Version(0, 0, 0, 0);
            }
            RossVersion = versionNumber;
            OSVersion = ss.OuijaBoard?.OSVersion;

            //Grid
            var gridStatus = GridStatus.Idle;
            // A missing grid status keeps the default Idle. Any enum value not listed below throws
            // NotImplementedException, which aborts the whole snapshot.
            if (ss.Grid?.Status != null)
                switch (ss.Grid?.Status)
                {
                    case SystemStatusEnums.GridStatusValue.Import:
                        gridStatus = GridStatus.Import;
                        break;
                    case SystemStatusEnums.GridStatusValue.Export:
                        gridStatus = GridStatus.Export;
                        break;
                    case SystemStatusEnums.GridStatusValue.Disconnected:
                        gridStatus = GridStatus.Disconnected;
                        break;
                    case SystemStatusEnums.GridStatusValue.Idle:
                        gridStatus = GridStatus.Idle;
                        break;
                    default:
                        throw new NotImplementedException($"Unsupported grid status '{ss.Grid?.Status}'");
                }

            // Null power factor and frequency become 0 rather than staying null, even though the
            // parameters are nullable. The energy counters arrive in kWh and AsWattHours scales
            // them to Wh.
            this.Grid = new Grid(
                name: "Grid",
                pW: (decimal)(ss.Grid?.P ?? 0) * Watt.Unit,
                vV: (decimal)(ss.Grid?.V ?? 0) * Volt.Unit,
                iA: (decimal)(ss.Grid?.I ?? 0) * Ampere.Unit,
                powerFactorMinus1To1: (decimal?)(ss.Grid?.PowerFactor ?? 0),
                frequencyHz: (decimal?)(ss.Grid?.F ?? 0),
                status: gridStatus,
                dayTotalImportEWh: AsWattHours(ss.Grid?.DayTotalImportE),
                dayTotalExportEWh: AsWattHours(ss.Grid?.DayTotalExportE),
                totalImportEWh: AsWattHours(ss.Grid?.AllTimeTotalImportE),
                totalExportEWh: AsWattHours(ss.Grid?.AllTimeTotalExportE)
            );

            //PVs
            var pvs = new List<BasicCircuit>();
            // Adds one circuit per reported PV string, numbered from 1 (PV1, PV2, ...). Readings
            // missing on a string become 0 W, 0 V and 0 A. With no string list, PVs is empty
            // rather than null.
            if (ss.PV?.PVs != null)
            {
                for (int i = 0; i < ss.PV.PVs.Count; i++)
                {
                    pvs.Add(new BasicCircuit(
                        name: "PV" + (i + 1),
                        pW: AsWatts(ss.PV?.PVs?[i].P),
                        vV: AsVolts(ss.PV?.PVs?[i].V),
                        iA: AsAmperes(ss.PV?.PVs?[i].I)));
                }
            }

            PVs = pvs;

            // The day total is reported in kWh and multiplied by 1000, e.g. 4.2 kWh becomes 4200
            // Wh; a missing value gives 0 Wh.
            this.SolarArray = new SolarArray(
                pW: (decimal)(ss.PV?.P ?? 0) * Watt.Unit,
                dayTotalEWh: (decimal)(ss.PV?.DayTotalE * 1000 ?? 0) * WattHour.Unit,
                totalEnergyWh: AsWattHours(ss.PV?.AllTimeTotalE)
                );

            // Stays null when the report has no third-party inverter section, so callers must
            // check it before use. Otherwise it is built the same way as SolarArray.
            this.ThirdPartyInverter = ss?.ThirdPartyInverter == null ? null :
                new SolarArray(
                pW: (decimal)(ss.ThirdPartyInverter?.P ?? 0) * Watt.Unit,
                dayTotalEWh: (decimal)(ss.ThirdPartyInverter?.DayTotalE * 1000 ?? 0) * WattHour.Unit,
                totalEnergyWh: AsWattHours(ss.ThirdPartyInverter?.AllTimeTotalE)
                );

            //Battery
            var batteryData = ss?.Inverter?.BatteryMeasurements;

            //the battery sensor values for InverterReportsConnectedBattery = false are not
            //necessarily 0 - they can be quite random and not even the last known values read from BMS.

            if (batteryData != null)
            {
                // Built only when the inverter section carries battery measurements; otherwise
                // EnergyStoreAsSeenByInverter stays null. SoC and SOH arrive as percentages and
                // are divided by 100, so 85 becomes 0.85. Per-battery charge and discharge current
                // limits are reduced to the smallest value across the reported batteries.
                this.EnergyStoreAsSeenByInverter = new EnergyStore(
                    name: "Battery (Inv)",
                    pW: (decimal)(batteryData?.P ?? 0) * Watt.Unit,
                    vV: (decimal)(batteryData?.V ?? 0) * Volt.Unit,
                    iA: (decimal)(batteryData?.I ?? 0) * Ampere.Unit,
                    dayTotalImportEWh: (decimal)(batteryData?.DayTotalInputE * 1000 ?? 0) * WattHour.Unit,
                    dayTotalExportEWh: (decimal)(batteryData?.DayTotalOutputE * 1000 ?? 0) * WattHour.Unit,
                    soc0to1: (decimal)(batteryData?.SoC ?? 0) / 100,
                    soh0to1: (decimal)(batteryData?.SOH ?? 0) / 100,
                    capacityAh: (Capacity)(decimal)(batteryData?.Capacity ?? 0),
                    ratedCapacityWh: (WattHour?)batteryData?.RatedCapacity,
                    minMaxChargeCurrentA: GetMinCurrentOrNull(batteryData, b => b.MaxChargeCurrent),
                    minMaxDischargeCurrentA: GetMinCurrentOrNull(batteryData, b => b.MaxDischargeCurrent),
                    batteryCount: batteryData?.Batteries?.Count() ?? 0,
                    //What do we do when BatteryVoltageType enum is laggin behind?
                    //Does it date back to the time where inverter had no notion?
                    voltageType: batteryData?.BatteryVoltageType ?? BatteryVoltageType.Unknown,
                    minCellVoltage: (decimal)(batteryData?.MinCellVoltage ?? 0) * Volt.Unit, //inverter uses closest battery voltage range
                    maxCellVoltage: (decimal)(batteryData?.MaxCellVoltage ?? 0) * Volt.Unit,
                    status: batteryData.Status //it used to be null, now it's null and InverterReportsConnectedBattery can be what we expect!
                );
            }

            // The top-level battery section fills EnergyStore separately from the inverter's view.
            // If that section is absent, EnergyStore is null even when the inverter reports
            // battery measurements.
            var difBatteryMeasures = ss.Battery;
            if (difBatteryMeasures != null)
            {
                this.EnergyStore = new EnergyStore(
                    name: "Battery",
                    pW: (decimal)(difBatteryMeasures?.P ?? 0) * Watt.Unit,
                    vV: (decimal)(difBatteryMeasures?.V ?? 0) * Volt.Unit,
                    iA: (decimal)(difBatteryMeasures?.I ?? 0) * Ampere.Unit,
                    dayTotalImportEWh: (decimal)(difBatteryMeasures?.DayTotalInputE * 1000 ?? 0) * WattHour.Unit,
                    dayTotalExportEWh: (decimal)(difBatteryMeasures?.DayTotalOutputE * 1000 ?? 0) * WattHour.Unit,
                    soc0to1: (decimal)(difBatteryMeasures?.SoC ?? 0) / 100,
                    soh0to1: (decimal)(difBatteryMeasures?.SOH ?? 0) / 100,
                    capacityAh: (Capacity)(decimal)(difBatteryMeasures?.Capacity ?? 0),
                    ratedCapacityWh: (WattHour?)difBatteryMeasures?.RatedCapacity,
                    minMaxChargeCurrentA: GetMinCurrentOrNull(difBatteryMeasures, b => b.MaxChargeCurrent),
                    minMaxDischargeCurrentA: GetMinCurrentOrNull(difBatteryMeasures, b => b.MaxDischargeCurrent),
                    batteryCount: difBatteryMeasures?.Batteries?.Count() ?? 0,
                    //What do we do when BatteryVoltageType enum is laggin behind?
                    //Does it date back to the time where inverter had no notion?
                    voltageType: batteryData?.BatteryVoltageType ?? BatteryVoltageType.Unknown,
                    minCellVoltage: (decimal)(difBatteryMeasures?.MinCellVoltage ?? 0) * Volt.Unit, //inverter uses closest battery voltage range
                    maxCellVoltage: (decimal)(difBatteryMeasures?.MaxCellVoltage ?? 0) * Volt.Unit,
                    status: difBatteryMeasures.Status //it used to be null, now it's null and InverterReportsConnectedBattery can be what we expect!
                );
            }

            // True only when the inverter's battery measurements exist and their status is
            // something other than Disconnected. It is computed from the inverter view, not from
            // ss.Battery.
            InverterReportsConnectedBattery = !HasNoBattery(ss);


            // BatteryCabinet stays null without a cabinet section. A section that is present but
            // has no temperature gives 0 °C.
            if (ss.BatteryCabinet != null)
            {
                this.BatteryCabinet = new BatteryCabinet(
                    temperatureCelsius: (Celsius)(ss.BatteryCabinet?.Temperature ?? 0)
                    );
            }

            //Circuits
            var backupLoadEnergyToday = (decimal)(ss.BackupLoad?.DayTotalE * 1000 ?? 0) * WattHour.Unit;
            var siteLoadEnergyToday = (decimal)(ss?.ACLoad?.DayTotalE * 1000 ?? 0) * WattHour.Unit;
            // Main circuit energy is whole-site load minus backup load, floored at zero. For
            // example, site 12.4 kWh and backup 3.1 kWh give 9300 Wh, while backup 5 kWh against
            // site 4 kWh gives 0 Wh rather than a negative value.
            var mainLoadEnergyToday = UnitEx.Max((WattHour)0, siteLoadEnergyToday - backupLoadEnergyToday);

            // Always two circuits, Main then Backup, even when the load sections are missing;
            // their readings then default to zero.
            this.Circuits = new[]
            {
                new UnidirectionalCircuit(
                    name: MAIN_CIRCUIT_NAME,
                    pW: (decimal)(ss.ACLoad?.P ?? 0) * Watt.Unit,
                    vV: (decimal)(ss.ACLoad?.V ?? 0) * Volt.Unit,
                    iA: (decimal)(ss.ACLoad?.I ?? 0) * Ampere.Unit,
                    frequencyHz: (decimal?)(ss.ACLoad?.F ?? 0),
                    dayTotalEWh: mainLoadEnergyToday
                ),
                new UnidirectionalCircuit(
                    name: BACKUP_CIRCUIT_NAME,
                    pW: (decimal)(ss.BackupLoad?.P ?? 0) * Watt.Unit,
                    vV: (decimal)(ss.BackupLoad?.V ?? 0) * Volt.Unit,
                    iA: (decimal)(ss.BackupLoad?.I ?? 0) * Ampere.Unit,
                    frequencyHz: (decimal?)(ss.BackupLoad?.F ?? 0),
                    dayTotalEWh: backupLoadEnergyToday
                )
            };

            //Site
            var siteLoadEnergyTotal = WattHour.Kilo * ((decimal?)ss.ACLoad?.DayTotalE ?? 0);

            this.Site = new SnapshotSite(siteLoadEnergyTotal /*site energy total*/);

            //Inverter
            this.InverterMode = ss.Inverter?.InverterMode;
            // Unlike a bare AsWatts call, which turns null into 0 W, the explicit null check keeps
            // an absent mode power as null. This lets callers tell a missing value from zero.
            this.InverterModePower = ss.Inverter?.InverterModePower == null ? null : (Watt?)AsWatts(ss.Inverter?.InverterModePower); //null means not available from SoftShell ???
            this.InverterModeRequested = ss.Inverter?.RequestedInverterMode;
            this.InverterModePowerRequested = ss.Inverter?.RequestedInverterModePower == null ? null : (Watt?)AsWatts(ss.Inverter?.RequestedInverterModePower); //null means not available from SoftShell ???
            this.InverterWorkMode = ss.Inverter?.ESWorkMode;

            // Errors is never null; it is an empty list when no section reports errors.
            this.Errors = GetErrors(ss);
            // The inverter clock is converted without any time zone, so, unlike TimestampLocal, it
            // carries no offset.
            this.InverterTimeLocal = Translate(ss.Inverter?.InverterTime);
        }

        public string SerialNumber { get; }
        public Instant Timestamp { get; }
        public OffsetDateTime? TimestampLocal { get; }
        public IEnumerable<IUnidirectionalCircuit> Circuits { get; }
        public IEnergyStore EnergyStore { get; }
        /// <summary>
        /// Battery status as seen by SofterWare (potentially no battery connected)
        /// </summary>
        public IEnergyStore EnergyStoreAsSeenByInverter { get; }
        public bool InverterReportsConnectedBattery { get; }
        public ISolarArray SolarArray { get; }
        /// <summary>
        /// Solar Array by 3rd party inverter
        /// </summary>
        public ISolarArray ThirdPartyInverter { get; }
        public IReadOnlyCollection<IBasicCircuit> PVs { get; }
        public IGrid Grid { get; }
        public ISite Site { get; }
        public Version RossVersion { get; }
        public string OSVersion { get; }
        public IEnumerable<IError> Errors { get; }
        public LocalDateTime? InverterTimeLocal { get; }

        public SystemStatusEnums.InverterModeValue? InverterMode { get; }
        public Watt? InverterModePower { get; }
        public SystemStatusEnums.InverterModeValue? InverterModeRequested { get; }
        public Watt? InverterModePowerRequested { get; }
        public SystemStatusEnums.ESWorkModeValue? InverterWorkMode { get; }
        public string ModelName { get; }
        public string FirmwareVersion { get; }
        public IBatteryCabinet BatteryCabinet { get; }
        /// <summary>
        /// Throws ArgumentNullException for a null report through the constructor's check.
        /// </summary>
        public static IRbSmartHybridSnapshot FromStatus(Telemetry.SystemStatus.SystemStatus ss)
        {
            return new Gen2SiteSnapshot(ss);
        }

        /// <summary>
        /// Builds a snapshot just as FromStatus does, but a null report gives null instead of
        /// throwing.
        /// </summary>
        public static IRbSmartHybridSnapshot OrNull(Telemetry.SystemStatus.SystemStatus ss)
        {
            return ss == null ? null : new Gen2SiteSnapshot(ss);
        }

        /// <summary>
        /// Collects errors from four sections in a fixed order: system-wide, top-level battery,
        /// inverter, then inverter battery measurements. Sections without an error list are
        /// skipped. Nothing is de-duplicated, so a fault listed in two sections appears twice.
        /// </summary>
        private static List<IError> GetErrors(Telemetry.SystemStatus.SystemStatus ss)
        {
            var errors = new List<IError>();
            if (ss.SystemStatusErrors != null)
            {
                errors.AddRange(ss.SystemStatusErrors.Select(ToError));
            }

            if (ss.Battery?.Errors != null)
            {
                errors.AddRange(ss.Battery.Errors.Select(ToError));
            }

            if (ss.Inverter?.Errors != null)
            {
                errors.AddRange(ss.Inverter.Errors.Select(ToError));
            }

            if (ss.Inverter?.BatteryMeasurements?.Errors != null)
            {
                errors.AddRange(ss.Inverter.BatteryMeasurements.Errors.Select(ToError));
            }

            return errors;
        }

        /// <summary>
        /// Copies the calendar fields, down to milliseconds, into a NodaTime LocalDateTime. The
        /// DateTime's Kind and any sub-millisecond ticks are dropped. Null in gives null out.
        /// </summary>
        LocalDateTime? Translate(DateTime? local)
        {
            if (local == null)
            {
                return null;
            }

            return new LocalDateTime(
                local.Value.Year, local.Value.Month, local.Value.Day,
                local.Value.Hour, local.Value.Minute, local.Value.Second,
                local.Value.Millisecond);
        }

        /// <summary>
        /// Resolves tzAsString as a host system time-zone id and asks it for the UTC offset in
        /// force at the given wall-clock time, so daylight saving is reflected. That offset is
        /// paired with the local value. An unknown id returns null instead of throwing.
        /// </summary>
        OffsetDateTime? Translate(DateTime? local, string tzAsString)
        {
            var localDateAndTime = Translate(local);
            if (localDateAndTime == null || string.IsNullOrEmpty(tzAsString))
            {
                return null;
            }
            try
            {
                var tzInfo = TimeZoneInfo.FindSystemTimeZoneById(tzAsString);
                var tzOffsetSpan = tzInfo.GetUtcOffset((DateTime)local);
                var tzOffset = Offset.FromTimeSpan(tzOffsetSpan);
                var offsetDateTime = new OffsetDateTime(localDateAndTime.Value, tzOffset);
                return offsetDateTime;
            }
            catch (TimeZoneNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// A missing status (no inverter, no battery measurements or a null status) counts as no
        /// battery, as does Disconnected. Every other status value counts as connected.
        /// </summary>
        private bool HasNoBattery(Telemetry.SystemStatus.SystemStatus status)
        {
            //Workaround (CDW Gen2 v2.0.0.270):
            //For some unknown reason if battery is not connected,
            //SOH, SoC, Capacity, Current, Power, Voltage are
            //all not as the last ones, or zero, but random.
            var batteryStatus = status?.Inverter?.BatteryMeasurements?.Status;
            if (batteryStatus == null)
            {
                return true;
            }

            return (batteryStatus == SystemStatusEnums.BatteryStatusValue.Disconnected);
        }

        /// <summary>
        /// Input is in kWh, so 2.5 becomes 2500 Wh; null becomes 0 Wh rather than null.
        /// </summary>
        internal static WattHour AsWattHours(double? energyInkWh)
        {
            var eToday = (decimal?)energyInkWh * (decimal)1000;
            return (eToday ?? 0) * WattHour.Unit;
        }

        /// <summary>
        /// The As* helpers map a null reading to a zero quantity, so after conversion an absent
        /// reading cannot be told apart from a real zero.
        /// </summary>
        internal static Watt AsWatts(double? powerW)
        {
            return (decimal)(powerW ?? 0) * Watt.Unit;
        }

        internal static Volt AsVolts(double? voltageV)
        {
            return (decimal)(voltageV ?? 0) * Volt.Unit;
        }

        internal static Ampere AsAmperes(double? currentA)
        {
            return (decimal)(currentA ?? 0) * Ampere.Unit;
        }

        /// <summary>
        /// Returns the smallest value f yields across the batteries in data. Enumerable.Min over
        /// nullable values skips nulls and returns null for an empty list. A null data or a null
        /// battery list also gives null, so the result is null rather than 0 when no limit is
        /// known.
        /// </summary>
        internal static Ampere? GetMinCurrentOrNull(BatteryStatus data, Func<Battery, double?> f)
        {
            var aValue = (decimal?)data?.Batteries?.Min(b => f(b));
            return aValue * Ampere.Unit;
        }

        /// <summary>
        /// A missing error code becomes 0 through GetValueOrDefault; the description is passed
        /// through unchanged.
        /// </summary>
        internal static IError ToError(Telemetry.SystemStatus.Error e)
        {
            return new Error((int)e.ErrorCode.GetValueOrDefault(), e.Description);
        }
    }
}
