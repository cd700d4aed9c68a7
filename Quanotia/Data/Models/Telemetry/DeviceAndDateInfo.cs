using System;

namespace Quanotia.Data.Models.Telemetry
{
    /// <summary>
    /// DTO used when cloud Daily Load Disaggregation should be run for a late day where it was not created previously.
    /// </summary>
    public class DeviceAndDateInfo
    {
        public DeviceAndDateInfo(DateTime dateLocal, string deviceId)
        {
            DateLocal = dateLocal;
            DeviceId = deviceId;
        }

        /// <summary>
        /// Local calendar day, not UTC.
        /// </summary>
        public DateTime DateLocal { get; }

        public string DeviceId { get; }
    }
}
