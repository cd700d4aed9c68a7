/*
 * Power measure a smart relay follows: solar generation or export.
 */
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Contracts.Telemetry
{
    public enum SmartRelaySource : ushort
    {
        [Display(Name = "Solar Generation")]
        PV = 0x0000,
        [Display(Name = "Export Power")]
        Export = 0x0001
    }
}
