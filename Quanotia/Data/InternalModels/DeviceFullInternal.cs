/*
 * Holds one device row as settable properties on top of NonStaticDataBaseModel, with no logic of
 * its own.
 */
using System;

namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// One row of dbo.Device.
    /// </summary>
    internal class DeviceFullInternal : NonStaticDataBaseModel
    {
        public string EdgeId { get; set; }
        public string DeviceId { get; set; }
        public string SerialNumber { get; set; }
        public DateTime ModifiedDateUtc { get; set; }
        public string DeviceTwinId { get; set; }
        public string ApplicationName { get; set; }
        /// <summary>
        /// Nullable, so a row with no processed timestamp keeps null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? ReferenceTableProcessedTimestampUtc { get; set; }
        public bool? PendingDeviceEvents { get; set; }
        public string CloudPlatformName { get; set; }
    }
}
