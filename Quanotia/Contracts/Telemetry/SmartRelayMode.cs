/*
 * Operating mode of a smart relay, each with a Display name for its label.
 */
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Contracts.Telemetry
{
    public enum SmartRelayMode : ushort
    {
        [Display(Name = "Schedule")]
        Schedule = 0x0000,
        [Display(Name = "On")]
        On = 0x0001,
        [Display(Name = "Off")]
        Off = 0x0002,
        /// <summary>
        /// Auto is labelled Smart Load Control, so the shown text differs from the member name.
        /// </summary>
        [Display(Name = "Smart Load Control")]
        Auto = 0x0003,
        [Display(Name = "Manual")]
        Manual = 0x0004,
        [Display(Name = "Disabled")]
        Disabled = 0x0005,
        [Display(Name = "Meter Check")]
        MeterCheck = 0x0006
    }
}
