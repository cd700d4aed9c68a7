/*
 * Wraps the per-cabinet telemetry entries so they serialise as a single Cabinets property.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    public class BatteryCabinetTelemetry
    {
        public BatteryCabinetTelemetry() { }

        /// <summary>
        /// The list is stored by reference, so later changes the caller makes to it show through.
        /// </summary>
        public BatteryCabinetTelemetry(List<IndividualBatteryCabinetTelemetry> cabinets)
        {
            Cabinets = cabinets;
        }

        [JsonProperty]
        public List<IndividualBatteryCabinetTelemetry> Cabinets { get; private set; }
    }
}
