/*
 * Identifies the three system check tests, with Description display names, and lists the status
 * values a single test result can hold, numbered from Pending at zero.
 */
using System.ComponentModel;

namespace Quanotia.Contracts.Api.SystemCheck
{
    public enum SystemCheckTestIdEnum
    {
        [Description("Telemetry Test")]
        TelemetryConsistencyTest = 0,
        [Description("Configuration Test")]
        ConfigurationTest = 1,
        [Description("Battery Test")]
        BatteryChargeDischargeTest = 2
    }

    public enum SystemCheckTestResultStatusTransferEnum
    {
        Pending = 0,
        Active = 1,
        Cancelling = 2,
        Fail = 3,
        Pass = 4,
        Cancelled = 5
    }
}
