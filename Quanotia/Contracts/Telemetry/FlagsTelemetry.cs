/*
 * Pairs the BMS and inverter flag sets in one object, serialising both public properties under
 * opt-out member serialisation.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    [JsonObject(MemberSerialization.OptOut)]
    public class FlagsTelemetry
    {
        public FlagsTelemetry(BMSFlags bMS, InverterFlags inverter)
        {
            BMS = bMS;
            Inverter = inverter;
        }

        public BMSFlags BMS { get; private set; }
        public InverterFlags Inverter { get; private set; }
    }
}
