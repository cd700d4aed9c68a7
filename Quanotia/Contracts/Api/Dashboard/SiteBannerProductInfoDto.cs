/*
 * Describes one product on a site banner; battery capacity is held both as WattHour? and as a
 * string, each set independently.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Dashboard
{
    public class SiteBannerProductInfoDto
    {
        public string SerialNumber { get; set; }

        public string ModelName { get; set; }

        public string ProductDisplayname { get; set; }
        
        public WattHour? BatteryCapacityWattHours { get; set; }

        public string BatteryCapacitykWh { get; set; }
	}
}
