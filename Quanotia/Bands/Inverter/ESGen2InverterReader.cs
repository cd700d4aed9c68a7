/*
 * Reports the state of one inverter model by reading the latest BandESBHybridInv data through the
 * inverter bridge held by the base class. Communications, grid loss, ground faults and PV power
 * come from that data. Most other queries return fixed answers: null, false, an empty dictionary
 * or an all-null settings record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.Logging;
using NodaTime;
using Quanotia.Contracts;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter;
public class ESGen2InverterReader : InverterReader
{
    /// <summary>
    /// Supplies the fixed hardware config name "ESGen2". The protected constructor lets a derived
    /// reader pass a different name to the same base setup.
    /// </summary>
    public ESGen2InverterReader(IInverterBridge inverterBridge) : this("ESGen2", inverterBridge)
    {
    }

    protected ESGen2InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
    {
    }

    public override bool SupportHighVoltageBatteries()
    {
        return false;
    }

    public override (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork) GetInverterTimeData()
    {
        return (null, null, null);
    }
    
    public override bool HasInverterComms()
    {
        // Excludes stale frames, so a frame the bridge considers stale counts as no data even if
        // it arrived recently.
        var dataFrame = InverterBridge.GetLatestFrameFor<BandESBHybridInv>(includeStale: false);
        var recentPacket = InverterBridge.HasRecentFrames(Duration.FromSeconds(70));
        var currentDataExists = dataFrame != null;

        // Both checks must pass. A current frame with no packet in the last 70 seconds, or a
        // recent packet with no current frame, gives false.
        return recentPacket && currentDataExists;
    }

    public override (bool Ready, string WaitingReason) IsReadyForSettings()
    {
        return (false, "Not Implemented");
    }

    public override decimal? GetGoodwePowerFactorFromRPControlValue()
    {
        return null;
    }

    public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
    {
        TimestampedData<Country>? country = null;
        TimestampedData<bool>? isShadowScanEnabled = null;
        TimestampedData<Watt>? siteExportLimitW = null;
        TimestampedData<bool>? doesSiteRequireExportLimit = null;
        TimestampedData<Contracts.Telemetry.Enums.GoodWeSiteExportLimitType>? siteExportLimitType = null;
        TimestampedData<decimal>? powerFactor = null;
        TimestampedData<decimal>? battOfflineSOCUnderMin0to1 = null;
        TimestampedData<Contracts.Telemetry.UpsStdVoltType>? upsStdVoltType = null;

        // Every argument is null, so callers get a record with no known environment values rather
        // than a null object.
        return new InverterEnvironmentSettings(country, isShadowScanEnabled, siteExportLimitW, doesSiteRequireExportLimit, siteExportLimitType, powerFactor, battOfflineSOCUnderMin0to1, upsStdVoltType);
    }

    public override bool HasRequiredBatteryDataLoaded()
    {
        var inverterData = InverterBridge.GetLatestBandDataFor<BandESBHybridInv>(true);
        IBandESC? batteryData = null;
        return inverterData != null && batteryData != null;
    }

    public override bool IsGridDisconnected()
    {
        var data = InverterBridge.GetLatestBandDataFor<BandESBHybridInv>(true);
        // Without data this returns false, so missing telemetry is never treated as a grid
        // disconnection. Only the Loss and Fault modes count.
        return data != null && (data.GridMode == GridMode.Loss || data.GridMode == GridMode.Fault);
    }

    public override bool HasGroundFault()
    {
        bool hasGroundFault = false;
        // The error word is tested against this mask as a bit set. Any single shared bit is enough
        // to report a ground fault.
        const uint adjustableGroundFaultMask = 0x40450u;
        var data = InverterBridge.GetLatestBandDataFor<BandESBHybridInv>(true);
        if (data != null)
        {
            // Casting ErrorMessage to uint lets it be ANDed with the uint mask. A nonzero result
            // means at least one masked bit is set.
            if ((((uint)data.ErrorMessage) & adjustableGroundFaultMask) != 0)
            {
                hasGroundFault = true;
            }
        }

        return hasGroundFault;
    }

    public override TimeSpan? GetBatteryActivePeriod()
    {
        return null;
    }

    public override bool HasKeepBatteryVoltageOn()
    {
        return false;
    }

    public override bool IsBatteryDischarging()
        => false;

    public override Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults()
    {
        return new Dictionary<string, ManagedInverterSettingDesired>();
    }

    public override bool? IsAnyBackupCircuitActiveVeryRecently()
    {
        return null;
    }

    public override (Duration, Watt)? GetTotalBackupCircuitPower()
    {
        return null;
    }


    public override (Duration, Watt)? GetTotalPVGenerationPower()
    {
        // Accepts stale frames, so the result may reflect older data. The returned uptime stamp
        // lets callers judge its age.
        var data = InverterBridge.GetLatestFrameFor<BandESBHybridInv>(includeStale: true);
        if (data is null) return null;

        // Sums the three PV inputs. For example, 1200 W, 800 W and 0 W report 2000 W.
        Watt pvPower = data.Data.Ppv1 + data.Data.Ppv2 + data.Data.Ppv3;

        return (data.CreationUptime, pvPower);
    }

    public override bool? HasAnyPV()
    {
        return null;
    }

    public override Ampere? GetBatteryCurrentPositiveIsCharging()
    {
        return null;
    }
    public override Volt? GetBatteryVoltageMeasuredByInverter()
    {
        return null;
    }

    public override bool IsOuijaPotentiallyOnBackupCircuit() => true;

    /// <summary>
    /// Combines three flags, meaning AC, battery and PV are all treated as possible sources.
    /// </summary>
    public override InverterEnergySources GetPossibleEnergySources() => InverterEnergySources.AC | InverterEnergySources.Battery | InverterEnergySources.PV;

    public override bool CanPossiblyChargeBatteries()
    {
        return false;
    }

    /// <summary>
    /// Converts a raw register value to a decimal power factor in the range -1 to 1. The
    /// null-conditional operator returns null when the register value yields no GoodWePowerFactor.
    /// </summary>
    protected internal static decimal? ExtractGoodwePowerFactorFromRPControlValue(short rPControlPara)
    {
        return GoodWePowerFactor.FromGoodWeRPControlParaRegisterValue(rPControlPara)?.AsDecimalMinus1To1();
    }
}
