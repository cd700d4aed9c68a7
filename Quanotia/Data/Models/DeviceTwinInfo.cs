/*
 * Settable holder of a device id, watchdog version and heartbeat time and offset, all kept as
 * unparsed strings.
 */
namespace Quanotia.Data.Models
{
    public class DeviceTwinInfo
    {
        public string DeviceId { get; set; }
        public string WatchdogVersion { get; set; }
        public string HeartbeatUtc { get; set; }
        public string HeartbeatOffset { get; set; }
    }
}
