/*
 * One battery entry inside a battery settings change request. Each numeric limit is nullable, so
 * an entry can carry only the values that are being changed.
 */
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.Api.Settings.ChangeRequests
{
    /// <summary>
    /// Only Manufacturer is non-nullable, so an entry always carries a manufacturer value, which is
    /// the enum's default when none is given.
    /// </summary>
    public class DualPathBatterySettingsDTO
    {
        public Manufacturer Manufacturer { get; set; }
        public int? BatteryCount { get; set; }
        public int? MaxChargeCurrent { get; set; }
        public int? MaxDischargeCurrent { get; set; }
        public int? MinSoc { get; set; }
        public int? MinOffgridSoc { get; set; }
    }
}
