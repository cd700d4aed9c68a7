/*
 * Mutable set of optional battery settings with a change timestamp, held as a list by
 * DeviceSettingsIntent; nullable properties keep an absent value distinct from zero, and it is
 * built empty then filled through setters.
 */
using NodaTime;

namespace Quanotia.Contracts.DeviceSettings
{
    public class DualPathBatterySettings
    {
        public DualPathBatterySettings()
        {
        }

        public string? BatteryManufacturer { get; set; }
        public string? BatteryType { get; set; }
        public int? BatteryCount { get; set; }
        public int? BatteryMaxChargeCurrent { get; set; }
        public int? BatteryMaxDischargeCurrent { get; set; }
        public int? BatteryMinSoc { get; set; }
        public int? BatteryMinOffgridSoc { get; set; }
        public Instant? BatterySettingsModifiedUtc { get; set; }
    }
}
