/*
 * Solar details for a registration: manufacturer, type, and a mutable list of panel groups.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.RegisterInverter
{
    public class RegisterInverterSolarDto
    {
        public string Manufacturer { get; set; }

        public string Type { get; set; }

        public List<RegisterInverterPanelConfigurationDto> Panels { get; set; }
    }
}
