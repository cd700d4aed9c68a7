/*
 * Request body that saves a device's solar panel layout as a sequence of panel groups, keyed by
 * device id and serial number.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api
{
    public class SaveSolarInformationDto
    {
        public string DeviceId { get; set; }
        public string SerialNumber { get; set; }

        public IEnumerable<PanelConfigurationDto> Panels { get; set; }

        public SaveSolarInformationDto() { }
    }
}
