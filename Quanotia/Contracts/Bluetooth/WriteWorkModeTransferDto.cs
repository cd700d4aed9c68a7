/*
 * Carries optional work mode, power, schedules keyed by Guid, and telemetry period in settable
 * properties. Any of them may stay null, and none has a default or validation.
 */
using System;
using System.Collections.Generic;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Contracts.Bluetooth;

public class WriteWorkModeTransferDto
{
    public InverterModeValue? WorkMode { get; set; }
    public Watt? WorkModePowerW { get; set; }
    public IDictionary<Guid, ScheduleInfoDto>? Schedules { get; set; }
        
    public int? TelemetryPeriodInSeconds { get; set; }

}
