/*
 * Describes a device as a mutable record. Its Id defaults to a fresh random Guid and
 * ModifiedDateUtc to the current UTC time from NodaTime's system clock.
 */
using System;
using NodaTime;

namespace Quanotia.Data.Models
{
    public class DeviceModel
    {
        public Guid Id { get; set; } = System.Guid.NewGuid();
        public string EdgeId { get; set; }
        public string DeviceId { get; set; }
        public string SerialNumber { get; set; }
        public string DeviceTwinId { get; set; }
        public DeviceApplicationName ApplicationName { get; set; }
        public DateTime? ReferenceTableProcessedTimestampUtc { get; set; }
        public string CloudPlatformName { get; set; }
        /// <summary>
        /// The default is evaluated for each new instance. Any value given in an object initializer
        /// replaces it.
        /// </summary>
        public DateTime ModifiedDateUtc { get; set; } = SystemClock.Instance.GetCurrentInstant().ToDateTimeUtc();
        public bool PendingDeviceEvents { get; set; } = false;
    }
}
