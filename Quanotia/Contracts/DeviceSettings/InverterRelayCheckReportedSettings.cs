/*
 * Carries the relay-check settings an inverter reports. Every member is nullable and defaults to
 * null, so a missing value stays distinct from a real one, and the positional record gives value
 * equality.
 */
using Newtonsoft.Json;
using Quanotia.Units;
using System;

namespace Quanotia.Contracts.DeviceSettings
{
    public record InverterRelayCheckReportedSettings(bool? Enabled = null,
                                                     int? MaximumAttempts = null,
                                                     int? LowPVAttempts = null,
                                                     Volt? PVVoltageMinimum = null,
                                                     TimeSpan? FailureStateDuration = null,
                                                     TimeSpan? SuccessStateDuration = null,
                                                     TimeSpan? RebootGracePeriod = null)
    {
    }
}
