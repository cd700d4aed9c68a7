/*
 * Records a firmware update's progress for one pack index and section: blocks sent, failed and
 * total, the target version and hash, and the attempt number. Json.NET builds it through the empty
 * constructor, then sets each property through its private setter, which the [JsonProperty]
 * attribute opens to the serializer. Code builds it with the full constructor, which copies its
 * arguments without checking them.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class IndividualFirmwareUpdateTelemetry
    {
        public IndividualFirmwareUpdateTelemetry()
        { }

        public IndividualFirmwareUpdateTelemetry(byte? packIndex, string section, int blocksSent, int blocksFailed,
            int blocksTotal, string targetVersion, string targetHash, int attempt)
        {
            PackIndex = packIndex;
            Section = section;
            BlocksSent = blocksSent;
            BlocksFailed = blocksFailed;
            BlocksTotal = blocksTotal;
            TargetVersion = targetVersion;
            TargetHash = targetHash;
            Attempt = attempt;
        }

        [JsonProperty]
        public byte? PackIndex { get; private set; }

        [JsonProperty]
        public string Section { get; private set; }

        [JsonProperty]
        public int BlocksSent { get; private set; }

        [JsonProperty]
        public int BlocksFailed { get; private set; }

        [JsonProperty]
        public int BlocksTotal { get; private set; }

        [JsonProperty]
        public string TargetVersion { get; private set; }

        [JsonProperty]
        public string TargetHash { get; private set; }

        [JsonProperty]
        public int Attempt { get; private set; }
    }
}
