/*
 * Request body naming a profile by ProfileId and a device by serial number and device id, with a
 * correlation id and a Force flag.
 */
using System;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class GridSafetyProfileRequestDto
    {
        public string SerialNumber { get; set; }
        public string DeviceId { get; set; }

        public Guid ProfileId { get; set; }

        public string CorrelationId { get; set; }

        public bool Force { get; set; }
    }
}
