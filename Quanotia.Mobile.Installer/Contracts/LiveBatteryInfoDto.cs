/*
 * Holds one live battery snapshot as get-only properties set once in the constructor, with the
 * send time passed to the LiveInfoDto base.
 */
using System.Collections.Generic;
using NodaTime;

using Quanotia.Contracts.DeviceSettings;
using Quanotia.Units;

namespace Quanotia.Mobile.Installer.Contracts
{
    public class LiveBatteryInfoDto : LiveInfoDto
    {
        /// <summary>
        /// Totals are nullable because they may be unavailable; NumBatteries is always set.
        /// </summary>
        public LiveBatteryInfoDto(Instant timeSent, Manufacturer manufacturer, IEnumerable<BatteryModuleDto> batteryModules, string status, Watt? totalPower, int numBatteries, decimal? totalSoC0to1, Capacity? totalCapacity, Volt? totalVoltage) : base(timeSent)
        {
            Manufacturer = manufacturer;
            // The module sequence is kept as passed rather than copied, so a lazy sequence is
            // re-evaluated on each enumeration.
            this.BatteryModules = batteryModules;
            Status = status;
            TotalPower = totalPower;
            NumBatteries = numBatteries;
            // Total state of charge uses the 0 to 1 fraction scale.
            TotalSoC0To1 = totalSoC0to1;
            TotalCapacity = totalCapacity;
            TotalVoltage = totalVoltage;
        }

        public Manufacturer Manufacturer { get; }
        public IEnumerable<BatteryModuleDto> BatteryModules { get; }
        /// <summary>
        /// Set by the caller; nothing here checks it against the number of BatteryModules entries.
        /// </summary>
        public int NumBatteries { get; }
        public Capacity? TotalCapacity { get; }
        public Watt? TotalPower { get; }
        public string Status { get; }
        public decimal? TotalSoC0To1 { get; }
        public Volt? TotalVoltage { get; }
    }
}
