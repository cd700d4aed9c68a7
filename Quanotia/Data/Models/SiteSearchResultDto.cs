using System.Collections.Generic;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// The active devices of one site; empty when the site is unknown or not fully visible.
    /// </summary>
    public class SiteSearchResultDto
    {
        public SiteSearchResultDto(List<SiteDeviceDto> devices)
        {
            Devices = devices;
        }

        public List<SiteDeviceDto> Devices { get; }
    }
}
