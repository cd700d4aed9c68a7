/*
 * Kind of appliance on a smart relay; Display names give the label shown for each.
 */
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Contracts.Telemetry
{
    public enum SmartRelayLoadType : ushort
    {
        /// <summary>
        /// Unknown has an empty display name, so it shows as blank.
        /// </summary>
        [Display(Name = "")]
        Unknown = 0x0000,
        [Display(Name = "Hot Water System")]
        HotWaterSystem = 0x0001,
        [Display(Name = "Heat Pump")]
        HeatPump = 0x0002,
        [Display(Name = "Air Conditioner")]
        AirConditioner = 0x0003,
        [Display(Name = "Pool Pump")]
        PoolPump = 0x0004,
        [Display(Name = "EV Charger")]
        EVCharger = 0x0005
    }
}
