/*
 * Immutable triple of edge id, device id and application name, set by the constructor and
 * read-only afterward.
 */
namespace Quanotia.Data.Models
{
    public class DeviceIds
    {
        public DeviceIds(string edgeId, string deviceId, string applicationName)
        {
            EdgeId = edgeId;
            DeviceId = deviceId;
            ApplicationName = applicationName;
        }

        public string EdgeId { get; }
        public string DeviceId { get; }
        public string ApplicationName { get; }
    }
}
