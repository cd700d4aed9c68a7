using System.ComponentModel.DataAnnotations;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.Api.Metadata
{
    public enum BoardType
    {
        /// <summary>
        /// Values carry no explicit numbers, so their order defines stored integers.
        /// </summary>
        Ouija,          // SPI inverter
        EMS,            // ET inverter
        EMSPro          // ET Hybrid Grid Tie inverter.
    }
}
