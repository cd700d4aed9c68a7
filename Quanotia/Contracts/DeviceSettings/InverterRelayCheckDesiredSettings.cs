/*
 * Holds optional inverter relay-check settings, where null means "not given", and turns them into
 * internal settings by filling each unset value with a fixed default.
 */
using System;
using Quanotia.Units;

namespace Quanotia.Contracts.DeviceSettings;

public record InverterRelayCheckDesiredSettings(bool? Enabled = null,
                                                int? MaximumAttempts = null,
                                                int? LowPVAttempts = null,
                                                Volt? PVVoltageMinimum = null,
                                                TimeSpan? FailureStateDuration = null,
                                                TimeSpan? SuccessStateDuration = null,
                                                TimeSpan? RebootGracePeriod = null)
{
	/// <summary>
	/// A null desired record is accepted and yields the defaults for every field, so the check
	/// comes out disabled.
	/// </summary>
	public static InverterRelayCheckRossInternalSettings WithRossDefaults(InverterRelayCheckDesiredSettings desired)
	{
		// For example, a record with only MaximumAttempts = 5 gives disabled, 5 attempts, 1 low-PV
		// attempt, minimum 250, one-minute failure and success durations and a one-hour reboot
		// grace period.
		return new InverterRelayCheckRossInternalSettings(desired?.Enabled ?? false,
		                                                  desired?.MaximumAttempts ?? 3,
		                                                  desired?.LowPVAttempts ?? 1,
		                                                  desired?.PVVoltageMinimum ?? 250,
		                                                  desired?.FailureStateDuration ?? TimeSpan.FromMinutes(1),
		                                                  desired?.SuccessStateDuration ?? TimeSpan.FromMinutes(1),
		                                                  desired?.RebootGracePeriod ?? TimeSpan.FromHours(1));
	}
}
