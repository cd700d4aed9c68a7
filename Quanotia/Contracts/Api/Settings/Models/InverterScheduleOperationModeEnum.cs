using System.ComponentModel.DataAnnotations;

namespace Quanotia.Contracts.Api.Settings.Models
{
    /// <summary>
    /// Reduced range mode enumeration that doesn't expose Hibernate
    /// to the scheduling page. Right now it is prone to wearing the
    /// battery since it goes into low power mode as soon as it hits minsoc,
    /// which doesn't jive with charging the battery, plus it locks out export power
    /// sort of.
    /// </summary>
    public enum InverterScheduleOperationModeEnum
    {
        /// <summary>
        /// Each value is taken from InverterOperationModeEnum, so a cast between the two keeps the
        /// mode. NoMode and Stop are left out, so a cast of either gives an undefined value here.
        /// </summary>
        Auto = InverterOperationModeEnum.Auto,
        [Display(Name = "Charge Battery")]
        ChargeBattery = InverterOperationModeEnum.ChargeBattery,
        [Display(Name = "Discharge Battery")]
        DischargeBattery = InverterOperationModeEnum.DischargeBattery,
        [Display(Name = "Import Power")]
        ImportPower = InverterOperationModeEnum.ImportPower,
        [Display(Name = "Export Power")]
        ExportPower = InverterOperationModeEnum.ExportPower,
        [Display(Name = "Conserve")]
        Conserve = InverterOperationModeEnum.Conserve,
        [Display(Name = "Off Grid")]
        Offgrid= InverterOperationModeEnum.Offgrid,
        /// <summary>
        /// Hibernate is still a member but carries no Display name, unlike the others.
        /// </summary>
        Hibernate = InverterOperationModeEnum.Hibernate,
        [Display(Name = "Buy Power")]
        BuyPower = InverterOperationModeEnum.BuyPower,
        [Display(Name = "Sell Power")]
        SellPower = InverterOperationModeEnum.SellPower,
        [Display(Name = "Force Charge Battery")]
        ForceChargeBattery = InverterOperationModeEnum.ForceChargeBattery,
        [Display(Name = "Force Discharge Battery")]
        ForceDischargeBattery = InverterOperationModeEnum.ForceDischargeBattery
    }
}
