namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    using Newtonsoft.Json;

    /// <summary>
    /// Turns a stored system status JSON document back into a SystemStatus.
    /// </summary>
    public static class Conversion
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = { new SuperSmartVersionConverter() }
        };

        /// <summary>
        /// A null or blank document gives null.
        /// </summary>
        public static SystemStatus ConvertStatus(this string rawStatus)
        {
            if (string.IsNullOrWhiteSpace(rawStatus))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<SystemStatus>(rawStatus, Settings);
        }
    }
}
