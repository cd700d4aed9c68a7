/*
 * Data carriers for a dashboard API. Each constructor copies its arguments into mostly get-only
 * properties, and several required arguments throw ArgumentNullException when null.
 * BatteryStatusDto accepts either one back-up summary and one disable date, or lists of both, and
 * fills its single-value and array properties from either form. BannerInfoDto keeps the optional
 * watt and watt-hour values as given and also builds one-decimal kilo strings from them.
 * BatteryCapacityDto bundles computed energy figures with the snapshot and configuration passed
 * alongside them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NodaTime;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Public;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Dashboard
{
    /// <summary>
    /// Pairs the seven-day bought and sold histories under one id; all three arguments are
    /// required, and a null throws at construction.
    /// </summary>
    public class BoughtSoldDto
    {
        public BoughtSoldDto(
            string id,
            SevenDayHistoryDto bought,
            SevenDayHistoryDto sold)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            Bought = bought ?? throw new ArgumentNullException(nameof(bought));
            Sold = sold ?? throw new ArgumentNullException(nameof(sold));
        }

        public string Id { get; }
        public SevenDayHistoryDto Bought { get; }
        public SevenDayHistoryDto Sold { get; }
    }

    public class BatteryStatusDto
    {
        /// <summary>
        /// Single-summary form: the one back-up summary is exposed both as BatteryBackUp and as the
        /// only element of BatteryBackUps, and a null disable date is stored as an empty string.
        /// </summary>
        public BatteryStatusDto(string id, bool isOnline, Instant dateLastStatusReceivedUtc, decimal soC0to1, string state, BatteryBackUpDto batteryBackUp, bool hasBatteries, string dateBatteriedWillBeDisabled, bool bmsVersionMismatch = false)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            IsOnline = isOnline;
            DateLastStatusReceivedUtc = dateLastStatusReceivedUtc;
            SoC0to1 = soC0to1;
            State = state ?? throw new ArgumentNullException(nameof(state));
            HasBatteries = hasBatteries;
            BmsVersionMismatch = bmsVersionMismatch;
            BatteryBackUp = batteryBackUp;
            BatteryBackUps = batteryBackUp != null ? new[] { batteryBackUp } : null;
            DateBatteriedWillBeDisabled = dateBatteriedWillBeDisabled ?? string.Empty;
            // A disable detail is created when a date is given or the state is exactly "Disabled"
            // (ordinal, case-sensitive). It gets an empty serial number and the date argument as
            // passed. So with state "Disabled" and no date, the detail's date is null while
            // DateBatteriedWillBeDisabled is empty.
            BatteriesWillBeDisabledDetails = !string.IsNullOrEmpty(dateBatteriedWillBeDisabled) || (state == "Disabled")
                ? new[] { new BatteryDisableDto(string.Empty, state, dateBatteriedWillBeDisabled) }
                : null;
        }

        /// <summary>
        /// List form: BatteryBackUp is the first list entry, and both arrays are copies. A null or
        /// empty list gives a null array, never an empty one. For example, two summaries give
        /// BatteryBackUp equal to the first and a two-element BatteryBackUps.
        /// </summary>
        public BatteryStatusDto(string id, bool isOnline, Instant dateLastStatusReceivedUtc, decimal soC0to1, string state, List<BatteryBackUpDto> batteryBackUps, bool hasBatteries, List<BatteryDisableDto> batteriesWillBeDisabled, bool bmsVersionMismatch = false)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            IsOnline = isOnline;
            DateLastStatusReceivedUtc = dateLastStatusReceivedUtc;
            SoC0to1 = soC0to1;
            State = state ?? throw new ArgumentNullException(nameof(state));
            HasBatteries = hasBatteries;
            BmsVersionMismatch = bmsVersionMismatch;
            var firstSummary = batteryBackUps?.FirstOrDefault();
            BatteryBackUp = firstSummary;
            BatteryBackUps = batteryBackUps != null && batteryBackUps.Count > 0 ? batteryBackUps.ToArray() : null;
            // Takes the date from the first disable entry only; a null or empty list, or a null
            // date on that entry, yields an empty string.
            DateBatteriedWillBeDisabled = batteriesWillBeDisabled?.FirstOrDefault()?.DateBatteriedWillBeDisabled ?? string.Empty;
            BatteriesWillBeDisabledDetails = batteriesWillBeDisabled != null && batteriesWillBeDisabled.Count > 0 ? batteriesWillBeDisabled.ToArray() : null;
        }

        public string Id { get; }
        public bool IsOnline { get; }
        public Instant DateLastStatusReceivedUtc { get; }
        /// <summary>
        /// Unlike the other members, the state of charge can be overwritten after construction, and
        /// nothing here range-checks it.
        /// </summary>
        public decimal SoC0to1 { get; set; }
        public string State { get; }
        public BatteryBackUpDto BatteryBackUp { get; }
        public BatteryBackUpDto[] BatteryBackUps { get; }
        public bool HasBatteries { get; }
        public string DateBatteriedWillBeDisabled { get; }
        public BatteryDisableDto[] BatteriesWillBeDisabledDetails { get; }
        public bool BmsVersionMismatch { get; }
    }

    public class BatteryBackUpDto
    {
        public BatteryBackUpDto(double? hrsBackUp, SystemStatusEnums.BackUpSupportStatus backUpSupport, bool supportsConnectedPV, string serialNumber = "")
        {
            HrsBackUp = hrsBackUp;
            BackUpSupport = backUpSupport;
            SupportsConnectedPV = supportsConnectedPV;
            SerialNumber = serialNumber;
        }

        public double? HrsBackUp { get; }
        public SystemStatusEnums.BackUpSupportStatus BackUpSupport { get; }
        public bool SupportsConnectedPV { get; }
        public string SerialNumber { get; }
    }      
    public class BatteryDisableDto
    {
        public BatteryDisableDto(string serialNumber, string state, string dateBatteriedWillBeDisabled)
        {
            SerialNumber = serialNumber;
            State = state;
            DateBatteriedWillBeDisabled = dateBatteriedWillBeDisabled;
        }

        public string SerialNumber { get; }
        public string State { get; }
        public string DateBatteriedWillBeDisabled { get; }
    }

    public class DayPowerPairDto
    {
        public DayPowerPairDto(
            string label,
            int watts,
            bool? accurate = null)
        {
            Label = label ?? throw new ArgumentNullException(nameof(label));
            Watts = watts;
            Accurate = accurate;
        }

        public string Label { get; }
        public int Watts { get; }
        public bool? Accurate { get; }
    }

    public class BannerInfoDto
    {
        /// <summary>
        /// The serial number is stored as Id, and no argument is null-checked.
        /// </summary>
        public BannerInfoDto(string serialNumber, string address, string modelName, string customerName, Watt? installedPvSize, string batteryCapacitySource, WattHour? batteryCapacity, string productDisplayName)
        {
            Id = serialNumber;
            Address = address;
            ModelName = modelName;
            InstalledPvSizeWatts = installedPvSize;
            BatteryCapacitySource = batteryCapacitySource;
            BatteryCapacityWattHours = batteryCapacity;
            CustomerName = customerName;
            // A null value stays null. Otherwise it is converted with AsDecimal(Watt.Kilo) and
            // formatted to one decimal place with a dot separator, whatever the current culture; a
            // converted 5.46 becomes "5.5".
            PvSizekW = installedPvSize.HasValue
                ? ((Watt)installedPvSize).AsDecimal(Watt.Kilo).ToString("0.0", CultureInfo.InvariantCulture)
                : null;
            // Same rule as PvSizekW, using WattHour.Kilo on the battery capacity.
            BatteryCapacitykWh = batteryCapacity.HasValue
                ? ((WattHour)batteryCapacity).AsDecimal(WattHour.Kilo).ToString("0.0", CultureInfo.InvariantCulture)
                : null;
            ProductDisplayname = productDisplayName;
        }

        public string Id { get; }
        public string Address { get; }
        public string ModelName { get; }
        /// <summary>
        /// Settable, unlike the other banner members, so it can be replaced after construction.
        /// </summary>
        public string ProductDisplayname { get; set; }
        public Watt? InstalledPvSizeWatts { get; }
        public string BatteryCapacitySource { get; }
        public WattHour? BatteryCapacityWattHours { get; }
        public string CustomerName { get; }
        public string PvSizekW { get; }
        public string BatteryCapacitykWh { get; }
    }

    public class BatteryCapacityDto
    {
        public Watt AverageBackupPowerOverLastHourInWatts { get; }
        public WattHour AvailableBatteryEnergyOverMinSoCWh { get; }
        public WattHour AvailableBatteryEnergyFullWh { get; }
        public WattHour InstalledBatteryEnergyWh { get; }
        public IRbSmartHybridSnapshot LatestSnapshot { get; }
        public GenericInverterConfiguration Config { get; }

        /// <summary>
        /// Stores every argument as given without null checks, so LatestSnapshot and Config may be
        /// null.
        /// </summary>
        public BatteryCapacityDto(Watt averageBackupPowerOverLastHourInWatts, WattHour availableBatteryEnergyOverMinSoCWh, WattHour availableBatteryEnergyFullWh, WattHour installedBatteryEnergyWh, IRbSmartHybridSnapshot snapshot, GenericInverterConfiguration config)
        {
            AverageBackupPowerOverLastHourInWatts = averageBackupPowerOverLastHourInWatts;
            AvailableBatteryEnergyOverMinSoCWh = availableBatteryEnergyOverMinSoCWh;
            AvailableBatteryEnergyFullWh = availableBatteryEnergyFullWh;
            InstalledBatteryEnergyWh = installedBatteryEnergyWh;
            LatestSnapshot = snapshot;
            Config = config;
        }
    }
}
