/*
 * Immutable pair of edge and device ids. The three-argument constructor chains to the two-argument
 * one and then sets CloudPlatformName, which otherwise stays null.
 */
namespace Quanotia.Data.Models.Telemetry
{
    public class DeviceAndEdgeIds
    {
        /// <summary>
        /// Takes the edge id before the device id, so swapped positional arguments would land in
        /// the wrong properties.
        /// </summary>
        public DeviceAndEdgeIds(string edgeId, string deviceId)
        {
            EdgeId = edgeId;
            DeviceId = deviceId;
        }

        public DeviceAndEdgeIds(string edgeId, string deviceId, string cloudPlatformName) :this(edgeId, deviceId)
        {
            CloudPlatformName = cloudPlatformName;
        }

        public string EdgeId { get; }

        public string DeviceId { get; }

        public string CloudPlatformName { get; }
    }
}
