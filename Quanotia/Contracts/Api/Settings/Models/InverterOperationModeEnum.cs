/*
 * Inverter operation modes with display names from DataAnnotations; NoMode and Stop carry no
 * Display attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Contracts.Api.Settings.Models
{
    /// <summary>
    /// InverterScheduleOperationModeEnum takes its values from these members, so changing a number
    /// here changes it there too.
    /// </summary>
    public enum InverterOperationModeEnum
    {
        /// <summary>
        /// Zero, so default(InverterOperationModeEnum) is NoMode.
        /// </summary>
        NoMode = 0,
        [Display(Name = "Auto")]
        Auto = 1,
        [Display(Name = "Charge Battery")]
        ChargeBattery = 2,
        [Display(Name = "Discharge Battery")]
        DischargeBattery = 3,
        [Display(Name = "Import Power")]
        ImportPower = 4,
        [Display(Name = "Export Power")]
        ExportPower = 5,
        [Display(Name = "Conserve")]
        Conserve = 6,
        [Display(Name = "Off Grid")]
        Offgrid = 7,
        [Display(Name = "Hibernate")]
        Hibernate = 8,
        [Display(Name = "Buy Power")]
        BuyPower = 9,
        [Display(Name = "Sell Power")]
        SellPower = 10,
        [Display(Name = "Force Charge Battery")]
        ForceChargeBattery = 11,
        [Display(Name = "Force Discharge Battery")]
        ForceDischargeBattery = 12,
        /// <summary>
        /// Stop uses 255, the largest byte value, apart from the 1 to 12 run.
        /// </summary>
        Stop = 255
    }
}
