/*
 * Supplies an inverter reader whose every override returns a fixed value or a new empty object
 * rather than reading from hardware, plus an exception type for signalling an unsupported
 * inverter. The constructor passes the unsupported configuration's name to the base reader, and
 * HardwareSettings returns that same configuration object, so the two stay consistent. Answers
 * lean cautious: no comms, never ready for settings, grid reported disconnected, a possible backup
 * circuit, and null wherever a value is unknown.
 */
using System;
using System.Collections.Generic;
using Quanotia.Contracts.DeviceSettings;
using ManagedInverterSettings = Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.HardwareConfigurations;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Exception to indicate that the inverter in use is not supported, so cannot do wacky things, like provide useful information
    /// </summary>
    public class UnsupportedInverterException : Exception
    {
        public UnsupportedInverterException() : base() { }
        public UnsupportedInverterException(string message) : base(message) { }
    }

    public class UnsupportedInverterReader : InverterReader
    {
        /// <summary>
        /// The configuration name given here must match the object returned by HardwareSettings;
        /// changing one without the other would make them disagree.
        /// </summary>
        public UnsupportedInverterReader(IInverterBridge inverterBridge) : base(SupportedHardwareConfigurations.UnsupportedInverterConfiguration.ConfigurationName, inverterBridge)
        {
        }

        public override Quanotia.HardwareConfigurations.HardwareSettings HardwareSettings => SupportedHardwareConfigurations.UnsupportedInverterConfiguration;

        public override bool SupportHighVoltageBatteries() => false;

        public override (NodaTime.Instant? timeUtc, NodaTime.Duration? latencyServerToInverter, NodaTime.Duration? latencyNetwork) GetInverterTimeData() => (null, null, null);

        public override bool HasInverterComms() => false;

        /// <summary>
        /// Ready is false on every call, so settings are never applied through this reader; the
        /// reason string gives callers something to report.
        /// </summary>
        public override (bool Ready, string WaitingReason) IsReadyForSettings() => (false, "UnsupportedInverterReader is never ready");

        public override decimal? GetGoodwePowerFactorFromRPControlValue() => null;

        /// <summary>
        /// All eight arguments are null, since nothing is read from the inverter.
        /// </summary>
        public override InverterEnvironmentSettings GetInverterEnvironmentSettings() => new InverterEnvironmentSettings(null, null, null, null, null, null, null, null);

        public override bool HasRequiredBatteryDataLoaded() => false;

        /// <summary>
        /// Returns true, so callers assume the grid is absent rather than present.
        /// </summary>
        public override bool IsGridDisconnected() => true;

        public override bool HasGroundFault() => false;

        public override TimeSpan? GetBatteryActivePeriod() => null;

        public override bool HasKeepBatteryVoltageOn() => false;

        public override bool IsBatteryDischarging() => false;

        public override Dictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired> GetRawInverterDefaults() => new Dictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired>();

        public override bool? IsAnyBackupCircuitActiveVeryRecently() => null;

        public override (NodaTime.Duration, Quanotia.Units.Watt)? GetTotalBackupCircuitPower() => null;

        public override (NodaTime.Duration, Quanotia.Units.Watt)? GetTotalPVGenerationPower() => null;

        /// <summary>
        /// Like its neighbours this returns null, as whether any PV is present is unknown.
        /// </summary>
        public override bool? HasAnyPV() => null;

        public override Quanotia.Units.Ampere? GetBatteryCurrentPositiveIsCharging() => null;

        public override Quanotia.Units.Volt? GetBatteryVoltageMeasuredByInverter() => null;

        /// <summary>
        /// Returns true, so callers treat a backup circuit as possible rather than ruled out.
        /// </summary>
        public override bool IsOuijaPotentiallyOnBackupCircuit() => true;

        /// <summary>
        /// Reports AC only, which fits CanPossiblyChargeBatteries returning false below.
        /// </summary>
        public override InverterEnergySources GetPossibleEnergySources() => InverterEnergySources.AC;

        /// <summary>
        /// the inverter may support supplying AC, or supplying AC, but never DC
        /// batteries require DC input so the answer is false
        /// </summary>
        /// <returns></returns>
        public override bool CanPossiblyChargeBatteries() => false;
    }
}
