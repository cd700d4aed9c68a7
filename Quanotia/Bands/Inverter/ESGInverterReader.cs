using System;
using System.Collections.Generic;
using NodaTime;
using Quanotia.Bands;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts;
using Quanotia.Contracts.DeviceSettings;
using ManagedInverterSettings = Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Public;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter;

/// <summary>
/// Inverter reader for ES-G family
/// </summary>
public class ESGInverterReader : InverterReader
{
    /// <summary>
    /// Constructor for ESG inverter reader
    /// </summary>
    public ESGInverterReader(IInverterBridge inverterBridge) : this("ESG", inverterBridge)
    {
    }

    /// <summary>
    /// Constructor for ESG inverter reader with hardware config name passed in for EM800 etc
    /// </summary>
    protected ESGInverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
    {
        // indicate that we want these bands - no other code required as we will use a TypedBandInterpreter instead
        InverterBridge.SetupBand<BandESGInverterRunningData>();
        // Only the running-data and meter bands are registered. Adding a band here is enough for
        // the bridge to start collecting it.
        InverterBridge.SetupBand<BandESGMeterData>();
    }

    /// <inheritdoc />
    public override bool SupportHighVoltageBatteries()
    {
        // Returning false limits battery handling to low-voltage packs for this family.
        return false;
    }

    /// <inheritdoc />
    public override (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork)
        GetInverterTimeData()
    {
        // NOT YET SUPPORTED, but don't throw here for interface polymorphism, return nulls instead
        return (null, null, null);
    }

    /// <inheritdoc />
    public override bool HasInverterComms()
    {
        var latestEsgInverterRunData = InverterBridge.GetLatestFrameFor<BandESGInverterRunningData>(true);
        var recenAnyData = InverterBridge.HasRecentFrames(Duration.FromSeconds(70));
        var hasInverterData = latestEsgInverterRunData != null;

        // Non-short-circuit & evaluates both checks. Comms count as present only when some frame
        // arrived within the last 70 seconds and a running-data frame exists.
        return recenAnyData & hasInverterData;
    }

    // No support for AC coupled systems on an ES-G
    /// <inheritdoc />
    public override (bool Ready, string WaitingReason) IsReadyForSettings()
    {
        // Returning false keeps callers from pushing settings to this family.
        return (false, "Not Implemented");
    }

    /// <inheritdoc />
    public override decimal? GetGoodwePowerFactorFromRPControlValue()
    {
        // IF ES-G supported CosPhi, then that can be implemented right here, but is not supported.
        return null;
    }

    /// <inheritdoc />
    public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
    {
        // Every field is null, which tells callers that no environment setting is known for this
        // family, rather than giving a default value.
        var goWeEnvSettings = new InverterEnvironmentSettings(
            safetyCountry: null,
            isShadowScanEnabled: null, 
            siteExportLimitW: null, 
            doesSiteRequireExportLimit: null,
            siteExportLimitType: null,
            powerFactor: null,
            battOfflineSOCUnderMin0to1: null,
            upsStdVoltType: null);

        return goWeEnvSettings;
    }

    /// <inheritdoc />
    public override bool HasRequiredBatteryDataLoaded()
    {
        var latestEsgInverterRunData = InverterBridge.GetLatestBandDataFor<BandESGInverterRunningData>();
        // This is a null of type IBandESC, so the method returns false even when running data is
        // present.
        var latestEscData = (IBandESC)null;

        return latestEsgInverterRunData != null && latestEscData != null;
    }

    /// <inheritdoc />
    public override bool IsGridDisconnected()
    {
        var latestEsgInverterRunningData = InverterBridge.GetLatestBandDataFor<BandESGInverterRunningData>();

        // A missing frame is treated as still connected, so having no data never reports a grid
        // disconnection.
        if (latestEsgInverterRunningData == null || latestEsgInverterRunningData.GridMode == GridMode.OK)
        {
            return false;
        }

        // ReSharper disable once ConditionIsAlwaysTrueOrFalse : explicit code safety
        return latestEsgInverterRunningData == null || latestEsgInverterRunningData.GridMode == GridMode.Loss ||
               latestEsgInverterRunningData?.GridMode == GridMode.Fault;
    }

    /// <inheritdoc />
    public override bool HasGroundFault()
    {
        // ES_G - ground fault error bits (4, 6, 10 and 18)
        var groundFaultErrorMask = 0x00040450u;
        var groundFaultFound = false;

        var eSGInverterRunningData = InverterBridge.GetLatestBandDataFor<BandESGInverterRunningData>();
        // Any one of the four mask bits is enough. For example, an error value of 0x00000010
        // matches bit 4 and reports a ground fault.
        if (eSGInverterRunningData != null && ((uint)eSGInverterRunningData.ErrorMessage & groundFaultErrorMask) != 0)
        {
            groundFaultFound = true;
        }

        return groundFaultFound;
    }

    /// <inheritdoc />
    public override TimeSpan? GetBatteryActivePeriod()
    {
        return null;
    }

    /// <inheritdoc />
    public override bool HasKeepBatteryVoltageOn()
    {
        // VoltageControl or KeepBatteryAlive is only relevant to AC Coupled systems.
        return false;
    }

    /// <inheritdoc />
    public override bool IsBatteryDischarging()
    {
        // VoltageControl or KeepBatteryAlive is only relevant to AC Coupled systems, and hence this is always false
        return false;
    }

    /// <inheritdoc />
    public override Dictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired>
        GetRawInverterDefaults()
    {
        // An empty dictionary means there are no defaults to enforce, so callers iterate without
        // special-casing null.
        return new Dictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired>();
    }

    /// <inheritdoc />
    public override bool? IsAnyBackupCircuitActiveVeryRecently()
    {
        // The ES-G has no UPS or Backup circuit
        return null;
    }

    /// <inheritdoc />
    public override (Duration, Watt)? GetTotalBackupCircuitPower()
    {
        // The ES-G has no UPS or Backup circuit
        return null;
    }

    /// <inheritdoc />
    public override (Duration, Watt)? GetTotalPVGenerationPower()
    {
        // Passing false here, where HasInverterComms passes true, changes which frame is fetched.
        // Keep the two calls as they are unless that flag's meaning is checked.
        var eSGInverterRunningData = InverterBridge.GetLatestFrameFor<BandESGInverterRunningData>(false);
        if (eSGInverterRunningData == null)
        {
            return null;
        }

        // Use Total PV generation from Inverter bands, this is essential for AC Coupled
        var totalGenercation = eSGInverterRunningData.Data.Ppv1 + eSGInverterRunningData.Data.Ppv2 +
                               eSGInverterRunningData.Data.Ppv3;
        // CreationUptime is returned as the update age so callers can judge how stale the
        // generation figure is.
        return (eSGInverterRunningData.CreationUptime, totalGenercation);
    }

    /// <inheritdoc />
    public override bool? HasAnyPV()
    {
        return null;
    }

    /// <inheritdoc />
    public override Ampere? GetBatteryCurrentPositiveIsCharging()
    {
        return null;
    }

    /// <inheritdoc />
    public override Volt? GetBatteryVoltageMeasuredByInverter()
    {
        return null;
    }

    /// <inheritdoc />
    public override bool IsOuijaPotentiallyOnBackupCircuit()
    {
        // Ouija/PowerOutage is always assumed to be potentially on backup circuit for an ESG
        return true;
    }

    /// <inheritdoc />
    public override InverterEnergySources
        GetPossibleEnergySources() // NOT YET SUPPORTED, so just return all for now..
    {
        // All three flags are returned, so callers treat AC, battery and PV as possible sources on
        // this family.
        return InverterEnergySources.AC | InverterEnergySources.Battery | InverterEnergySources.PV;
    }

    /// <inheritdoc />
    public override bool CanPossiblyChargeBatteries()
    {
        // The ES-G never charges batteries
        return false;
    }

    /// <summary>
    /// Extract the Goodwe Power Factor from the RPControlPara value. Returns null
    /// if the raw register value is not supported, and therefore do not change the
    /// PowerFactorValue.
    /// </summary>
    protected internal static decimal? ExtractGoodwePowerFactorFromRPControlValue(short rPControlPara)
    {
        // Unsupported register values give a null factor, and ?. passes that null through so the
        // caller leaves its power factor unchanged.
        var goWeFactor = GoodWePowerFactor.FromGoodWeRPControlParaRegisterValue(rPControlPara);
        return goWeFactor?.AsDecimalMinus1To1();
    }
}
