/*
 * Immutable record of one device, set once through the constructor and only read afterward. It
 * holds a Guid, several string identifiers, a serial number, a modification time, and application
 * and cloud platform names. It also has nullable fields for a reference-table processing time and
 * a pending-events flag.
 */
using System;

namespace Quanotia.Data.Models
{
    public class DeviceFull
    {
        public DeviceFull(Guid id, string edgeId, string deviceId, string serialNumber, DateTime modifiedDateUtc, 
            string deviceTwinId, string applicationName, DateTime? referenceTableProcessedTimestampUtc, bool? pendingDeviceEvents, string cloudPlatformName)
        {
            Id = id;
            EdgeId = edgeId;
            DeviceId = deviceId;
            SerialNumber = serialNumber;
            ModifiedDateUtc = modifiedDateUtc;
            DeviceTwinId = deviceTwinId;
            ApplicationName = applicationName;
            ReferenceTableProcessedTimestampUtc = referenceTableProcessedTimestampUtc;
            PendingDeviceEvents = pendingDeviceEvents;
            CloudPlatformName = cloudPlatformName;
        }

        public Guid Id { get; }
        public string EdgeId { get; }
        public string DeviceId { get; }
        public string SerialNumber { get; }
        public DateTime ModifiedDateUtc { get; }
        public string DeviceTwinId { get; }
        public string ApplicationName { get; }
        /// <summary>
        /// Null means no value was supplied, so a null PendingDeviceEvents is neither true nor
        /// false.
        /// </summary>
        public DateTime? ReferenceTableProcessedTimestampUtc { get; }
        public bool? PendingDeviceEvents { get; }
        public string CloudPlatformName { get; }
    }
}
