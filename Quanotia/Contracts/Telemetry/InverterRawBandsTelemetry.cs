/*
 * Repeats the ten-band A to J layout of InverterBandsTelemetry, but each frame carries a raw byte
 * array instead of a typed band class. An instance is filled either through the ten-argument
 * constructor, or by Json.NET through the empty constructor and the private setters that
 * [JsonProperty] opens to it.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class InverterRawBandsTelemetry
    {
        public InverterRawBandsTelemetry()
        {
        }

        /// <summary>
        /// Each frame, and the byte array inside it, is kept by reference. Changing an array after
        /// construction therefore changes what this object serialises. Json.NET writes each byte
        /// array as a Base64 string.
        /// </summary>
        public InverterRawBandsTelemetry(TelemetryBandFrame<byte[]> bandA, TelemetryBandFrame<byte[]> bandB, TelemetryBandFrame<byte[]> bandC, TelemetryBandFrame<byte[]> bandD, TelemetryBandFrame<byte[]> bandE, TelemetryBandFrame<byte[]> bandF, TelemetryBandFrame<byte[]> bandG, TelemetryBandFrame<byte[]> bandH, TelemetryBandFrame<byte[]> bandI, TelemetryBandFrame<byte[]> bandJ)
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

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandA { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandB { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandC { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandD { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandE { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandF { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandG { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandH { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandI { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> BandJ { get; private set; }
    }
}
