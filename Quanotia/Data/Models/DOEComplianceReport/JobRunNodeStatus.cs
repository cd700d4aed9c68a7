/*
 * Job run node states, written to JSON as names rather than numbers by StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quanotia.Data.Models.DOEComplianceReport
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum JobRunNodeStatus
    {
        Pending,
        InProgress,
        Failed,
        Completed
    }
}
