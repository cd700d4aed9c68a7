/*
 * Groups ten telemetry bands, A through J, into one serialisable object. Each band is wrapped in a
 * TelemetryBandFrame whose payload is that band's own typed class. An instance is filled either by
 * passing all ten frames to the full constructor, or by Json.NET creating it empty and then
 * setting each property.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class InverterBandsTelemetry
    {
        /// <summary>
        /// Json.NET builds an instance through this constructor when reading, and every band stays
        /// null until the serializer assigns it.
        /// </summary>
        public InverterBandsTelemetry()
        {
        }

        /// <summary>
        /// Arguments are stored without null checks, so a band passed as null stays null.
        /// </summary>
        public InverterBandsTelemetry(TelemetryBandFrame<InverterBandATelemetry> bandA, TelemetryBandFrame<InverterBandBTelemetry> bandB, TelemetryBandFrame<InverterBandCTelemetry> bandC, TelemetryBandFrame<InverterBandDTelemetry> bandD, TelemetryBandFrame<InverterBandETelemetry> bandE, TelemetryBandFrame<InverterBandFTelemetry> bandF, TelemetryBandFrame<InverterBandGTelemetry> bandG, TelemetryBandFrame<InverterBandHTelemetry> bandH, TelemetryBandFrame<InverterBandITelemetry> bandI, TelemetryBandFrame<InverterBandJTelemetry> bandJ)
        {
            BandA = bandA;
            BandB = bandB;
            BandC = bandC;
            BandD = bandD;
            BandE = bandE;
            BandF = bandF;
            BandG = bandG;
            BandH = bandH;
            BandI = bandI;
            BandJ = bandJ;
        }

        /// <summary>
        /// The attribute lets Json.NET assign through the private setter during deserialisation.
        /// Other code can set the bands only through the constructor.
        /// </summary>
        [JsonProperty]
        public TelemetryBandFrame<InverterBandATelemetry> BandA { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<InverterBandBTelemetry> BandB { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<InverterBandCTelemetry> BandC { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<InverterBandDTelemetry> BandD { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<InverterBandETelemetry> BandE { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<InverterBandFTelemetry> BandF { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<InverterBandGTelemetry> BandG { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<InverterBandHTelemetry> BandH { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<InverterBandITelemetry> BandI { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<InverterBandJTelemetry> BandJ { get; private set; }
    }
}
