/*
 * Read-only pairing of an inverter mode and power with ScheduleInfoDto entries keyed by string;
 * the dictionary is kept by reference, not copied.
 */
using Quanotia.Contracts.DeviceSettings;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings
{
    public class GetInverterModeSettingsDto
    {
        public GetInverterModeSettingsDto(InverterModePair mode, Dictionary<string, ScheduleInfoDto> schedules)
        {
            Mode = mode;
            Schedules = schedules;
        }

        public InverterModePair Mode { get;  }
        public Dictionary<string, ScheduleInfoDto> Schedules { get;  }
    }
}
