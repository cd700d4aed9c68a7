/*
 * Carries one temperature band reading as two Celsius values, the actual and the uncompensated
 * one. Opt-out member serialisation includes both public properties.
 */
using Newtonsoft.Json;
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry
{
    [JsonObject(MemberSerialization.OptOut)]
    public class BatteryCabinetTemperatureBandTelemetry : ITelemetryBand
    {
        public BatteryCabinetTemperatureBandTelemetry(Celsius actual, Celsius uncompensated)
        {
            Actual = actual;
            Uncompensated = uncompensated;
        }

        public Celsius Actual { get; private set; }
        public Celsius Uncompensated { get; private set; }
    }
}
