/*
 * Transfer shapes for setting a device's site coordinator role: input carries serial number and
 * role, and output adds device id and hardware specification.
 */
using Quanotia.Contracts.Product;
using Quanotia.Utils;

namespace Quanotia.Data
{
    public class SetSiteCoordinatorDataOutDto
    {
        public string SerialNumber { get; set; }
        public string DeviceId { get; set; }
        public string Role { get; set; }
        public HardwareSpecification HardwareSpecification { get; set; }
    }

    public class SetSiteCoordinatorDataInDto
    {
        public string SerialNumber { get; set; }
        public string Role { get; set; }
    }
}
