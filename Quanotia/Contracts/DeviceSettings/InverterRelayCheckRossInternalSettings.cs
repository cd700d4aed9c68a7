using Quanotia.Units;
using System;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// These are the values reported by the firmware in the <see cref="InverterRelayCheckReportedSettings"/>.
    /// Reporting them as <see cref="int?"/> allows us to differentiate between unknown state and unset state.
    /// These are the actual numerical states from ross' inverter relay control (unless we have explicitly desired state).
    /// </summary>
    public record InverterRelayCheckRossInternalSettings(bool Enabled,
                                                         int MaximumAttempts,
                                                         int LowPVAttempts,
                                                         Volt PVVoltageMinimum,
                                                         TimeSpan FailureStateDuration,
                                                         TimeSpan SuccessStateDuration,
                                                         TimeSpan RebootGracePeriod)
    {
        /// <summary>
        /// The arguments are positional and several share a type (two ints, three TimeSpans), so
        /// reordering them still compiles but swaps values. No member of the result is null.
        /// </summary>
        public InverterRelayCheckReportedSettings AsReported() => new(Enabled, MaximumAttempts, LowPVAttempts, PVVoltageMinimum, FailureStateDuration, SuccessStateDuration, RebootGracePeriod);
    }
}
