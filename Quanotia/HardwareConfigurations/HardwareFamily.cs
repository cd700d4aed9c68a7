using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Api.Metadata;

namespace Quanotia.HardwareConfigurations;

/// <summary>
/// Backed by byte, so every value must stay within 0–255. Values are explicit: inverters sit below
/// 100 and batteries from 100 up. Battery members carry no HardwareFamily or Display attributes, so
/// attribute lookups find nothing for them.
/// </summary>
public enum HardwareFamily : byte
{
    /// <summary>
    /// Unknown is 0, which is also default(HardwareFamily), so an unset field reads as Unknown.
    /// </summary>
    [Quanotia.Contracts.Api.Metadata.HardwareFamily("Unknown")]
    Unknown = 0,

    [Quanotia.Contracts.Api.Metadata.HardwareFamily("Hybrid")]
    [Display(Name = "Smart Hybrid", ShortName = "ES")]
    Inverter_Goodwe_ES = 1,

    [Quanotia.Contracts.Api.Metadata.HardwareFamily("Hybrid")]
    [Display(Name = "Smart Three Phase Hybrid", ShortName = "ET")]
    Inverter_Goodwe_ET = 2,

    [Quanotia.Contracts.Api.Metadata.HardwareFamily("AC Coupled")]
    [Display(Name = "Smart Battery", ShortName = "SB")]
    Inverter_Goodwe_BH = 3,

    /// <summary>
    /// A device kept for compatibility, whose load and PV daily caches are wrong in AC coupled
    /// mode. No supported configuration is of this family.
    /// </summary>
    CompatibilityDevice = 4,

    /// <summary>
    /// Senergy starts at 51, leaving 5–50 unused. An existing number must never be reassigned to
    /// another model.
    /// </summary>
    [Quanotia.Contracts.Api.Metadata.HardwareFamily("Grid-Tie")]
    [Display(Name = "Smart Inverter", ShortName = "SI")]
    Inverter_Senergy_SG = 51,

    // Batteries
    Battery_LG = 100,
    Battery_Pylon_LV = 101,
    Battery_Pylon_HV = 102,
    Battery_Quanotia = 103
}
