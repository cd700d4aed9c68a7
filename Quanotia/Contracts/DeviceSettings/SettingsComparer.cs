/*
 * Compares the settings a device was asked to use with the settings it reported, for inverter
 * relay checks and for site settings. Each overload makes a fresh list and passes it to
 * ConfigurationDifference.Add once per field, with the field's name and its desired and reported
 * values, then returns that list. The overloads share no state and can be called in any order.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings
{
    public static class SettingsComparer
    {
        /// <summary>
        /// Either argument may be null. The null-conditional reads then pass null for that side, so
        /// every field is still passed to Add.
        /// </summary>
        public static IEnumerable<ConfigurationDifference> GetDifferences(InverterRelayCheckDesiredSettings desired, InverterRelayCheckReportedSettings reported)
        {
            var differences = new List<ConfigurationDifference>();
            // nameof is resolved at compile time and yields the bare name, such as Enabled. It
            // never dereferences desired, even when desired is null.
            ConfigurationDifference.Add(differences, nameof(desired.Enabled), desired?.Enabled, reported?.Enabled);
            ConfigurationDifference.Add(differences, nameof(desired.MaximumAttempts), desired?.MaximumAttempts, reported?.MaximumAttempts);
            ConfigurationDifference.Add(differences, nameof(desired.LowPVAttempts), desired?.LowPVAttempts, reported?.LowPVAttempts);
            ConfigurationDifference.Add(differences, nameof(desired.PVVoltageMinimum), desired?.PVVoltageMinimum, reported?.PVVoltageMinimum);
            ConfigurationDifference.Add(differences, nameof(desired.FailureStateDuration), desired?.FailureStateDuration, reported?.FailureStateDuration);
            ConfigurationDifference.Add(differences, nameof(desired.SuccessStateDuration), desired?.SuccessStateDuration, reported?.SuccessStateDuration);
            ConfigurationDifference.Add(differences, nameof(desired.RebootGracePeriod), desired?.RebootGracePeriod, reported?.RebootGracePeriod);
            return differences;
        }

        public static IEnumerable<ConfigurationDifference> GetDifferences(SiteDesiredSettings desired, SiteReportedSettings reported)
        {
            var differences = new List<ConfigurationDifference>();
            ConfigurationDifference.Add(differences, nameof(desired.ModbusServerEnabled), desired?.ModbusServerEnabled, reported?.ModbusServerEnabled);
            ConfigurationDifference.Add(differences, nameof(desired.ModbusServerUseWhitelist), desired?.ModbusServerUseWhitelist, reported?.ModbusServerUseWhitelist);
            ConfigurationDifference.Add(differences, nameof(desired.EnableGroupDisconnect), desired?.EnableGroupDisconnect, reported?.EnableGroupDisconnect);
            ConfigurationDifference.Add(differences, nameof(desired.Role), desired?.Role, reported?.Role);
            ConfigurationDifference.Add(differences, nameof(desired.HeartbeatTimeoutS), desired?.HeartbeatTimeoutS, reported?.HeartbeatTimeoutS);
            ConfigurationDifference.Add(differences, nameof(desired.ReconnectGracePeriodS), desired?.ReconnectGracePeriodS, reported?.ReconnectGracePeriodS);
            ConfigurationDifference.Add(differences, nameof(desired.ConnectionTimeoutS), desired?.ConnectionTimeoutS, reported?.ConnectionTimeoutS);
            ConfigurationDifference.Add(differences, nameof(desired.SunSpecReversionTimeS), desired?.SunSpecReversionTimeS, reported?.SunSpecReversionTimeS);
            ConfigurationDifference.Add(differences, nameof(desired.CoordinatorReadOnlyMode), desired?.CoordinatorReadOnlyMode, reported?.CoordinatorReadOnlyMode);
            ConfigurationDifference.Add(differences, nameof(desired.RejectModbusWrites), desired?.RejectModbusWrites, reported?.RejectModbusWrites);
            ConfigurationDifference.Add(differences, nameof(desired.CalculationIntervalS), desired?.CalculationIntervalS, reported?.CalculationIntervalS);
            // Calculator is passed to Add only when desired has one. If desired or its Calculator
            // is null, no Calculator entry is passed, whatever reported holds. The fields above
            // are passed even when both sides are null.
            if (desired?.Calculator != null)
            {
                ConfigurationDifference.Add(differences, nameof(desired.Calculator), desired?.Calculator, reported?.Calculator);
            }

            // The caller receives the same list object that each Add call was given, typed as
            // IEnumerable.
            return differences;
        }
    }
}
