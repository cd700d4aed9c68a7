/*
 * Turns raw energy readings (a compact query string, an EnergyFlowInput or dashboard data) into a
 * coherent input for EnergyFlowSculptor, and records an EnergyFlowIssue wherever readings
 * contradict each other. Dashboard data is mapped into an EnergyFlowInput. The input overload then
 * reconciles it: GetGrid checks grid power sign against grid status, GetBattery checks battery
 * power and status against the battery configuration and rescales SoC to 0–1, and PV is dropped
 * when unsupported. BuildForViewModels wraps the result in a DTO. The query-string overload builds
 * the coherent input directly, without these checks.
 */
using Quanotia.Contracts.Dashboard;
using Quanotia.Contracts.Dashboard.ViewModels;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;

namespace Quanotia.Dashboard;

/// <summary>
/// Stateless; each Build overload ends in EnergyFlowSculptor.Build, which receives the raw input
/// (or null) alongside the reconciled one.
/// </summary>
public static class EnergyFlowFactory
{
    /// <summary>
    /// Reads each value by full name or short alias and passes it on as given, with an empty issue
    /// list and a null raw input, since GetGrid and GetBattery are not called here; a null or empty
    /// string throws ArgumentNullException.
    /// </summary>
    public static (EnergyFlowInput input, EnergyFlow)  Build(string queryString)
    {
        if (string.IsNullOrEmpty(queryString))
        {
            throw new ArgumentNullException(nameof(queryString));
        }

        var qscoll = HttpUtility.ParseQueryString(queryString);

        // The full name wins when both names are present; a missing or empty value gives null,
        // while a non-integer such as "12.5" makes int.Parse throw FormatException; invariant
        // culture keeps parsing independent of server locale.
        int? ParseIntParameter(string fullName, string alternativeName)
        {
            string s = qscoll[fullName] ?? qscoll[alternativeName];
            return string.IsNullOrEmpty(s) ? null : int.Parse(s, CultureInfo.InvariantCulture);

        }

        // This is a full input, alternative names are used to save space
        var aCLoadW = (Watt)ParseIntParameter("ACLoadW", "ML").GetValueOrDefault();
        // Absent load parameters become 0 W rather than null.
        var backupLoadW = (Watt)ParseIntParameter("BackupLoadW", "BL").GetValueOrDefault();

        var pVW  = ParseIntParameter("PVW","PV") is int _pVW ? (Watt)_pVW : (Watt?)null;
        // Third-party power also defaults to 0, so it is never null on this path, unlike PV, grid
        // and battery, which stay null when absent.
        Watt? thirdPartyW = (Watt)ParseIntParameter("ThirdPartyW", "TP").GetValueOrDefault();
        var gridNegativeIsImportW = ParseIntParameter("gridNegativeIsImportW", "G") is int _gridNegativeIsImportW ? (Watt)_gridNegativeIsImportW : (Watt?)null;
        var batteryNegativeIsChargingW = ParseIntParameter("batteryNegativeIsChargingW", "B") is int _batteryNegativeIsChargingW ? (Watt)_batteryNegativeIsChargingW : (Watt?)null;

        // Battery configuration is inferred only from the presence of the SOC parameter, so
        // "SOC=0" still counts as configured with batteries.
        var configuredWithBatteries = (bool?)ParseIntParameter("soc0to1", "SOC").HasValue;
        // The integer is divided by 100 when the coherent input is built, so SOC=85 becomes 0.85;
        // an absent SOC stays null.
        decimal? batterySoC0to100 = ParseIntParameter("soc0to1", "SOC") is int _soc0to1 ? _soc0to1 : null;

        // Any positive CT value means comms are present (CT=0 gives false, CT=3 gives true); an
        // absent value is null here and becomes false when passed on.
        var ctComms = ParseIntParameter("CtComms", "CT") is int _ctComms ? _ctComms > 0 : (bool?)null;


        var input = new EnergyFlowCoherentInput(
            aCLoadW,
            backupLoadW,
            pVW,
            thirdPartyW,
            gridNegativeIsImportW,
            batteryNegativeIsChargingW,
            configuredWithBatteries,
            batterySoC0to100 / 100m,
            ctComms.GetValueOrDefault(),
            new List<EnergyFlowIssue>()
        );

        // Build the EnergyFlow from the coherent input
        return EnergyFlowSculptor.Build(null, input);
    }

    /// <summary>
    /// Throws on null. Issues accumulate in a fixed order (grid, battery, then PV) and travel with
    /// the coherent input.
    /// </summary>
    public static (EnergyFlowInput input, EnergyFlow)  Build(EnergyFlowInput? input)
    {
        if (input == null)
        {
            throw new ArgumentNullException(nameof(input));
        }

        // The input is maybe incoherent and will be "Sculpted" to fit the EnergyFlow Model

        // This is a scuplt board to gather all the sculpting inforamtion
        var issues = new List<EnergyFlowIssue>();

        // Sculpt the grid
        var (gridW, issue) = GetGrid(input.GridNegativeIsImportW, input.GridStatus);

        // GetGrid reports at most one issue, so it is added singly.
        if (issue is not null)
        {
            issues.Add(issue.Value);
        }

        // Sculpt the battery
        var batteryIsConfigured = input.ConfiguredWithBatteries;
        var batteryPowerNegativeIsChargingW = input.BatteryNegativeIsChargingW;
        var status = input.BatteryStatus;
        // SoC passes through double because GetBattery takes double; a missing SoC ends up as 0,
        // not null, in the coherent input.
        var soc0to100 = (double?)input.BatterySoC0to100;

        var (batteryW, batteryIssues, batterySoC0to1) = GetBattery(batteryIsConfigured, batteryPowerNegativeIsChargingW, status, soc0to100);

        // GetBattery returns null issues for missing-status, Disconnected-unconfigured and
        // Disabled cases, hence the null check.
        if (batteryIssues is not null && batteryIssues.Any())
        {
            issues.AddRange(batteryIssues);
        }

        // Sculpt PVW. Considered null if not supported by the Energy Flow Collector
        // PVW is not a parameter for the Energy Flow Collector
        Watt? PVW;

        // With PV supported, a missing reading becomes 0 W. Without support, PV is null, and only
        // a non-zero reading is flagged, so a reported 0 is accepted silently.
        if (input.SupportsConnectedPV)
        {
            PVW = input.PVW ?? 0;
        }
        else
        {
            PVW = null;

            // If the energy flow colector says that PV is not suppoted but PVW is provided, it must be an issue
            if (input.PVW != null && input.PVW != 0)
            {
                issues.Add(EnergyFlowIssue.SupportsConnectedPVFalseButPVP);
            }
        }

        // Missing loads become 0 W and a missing CtComms becomes false, while ThirdPartyW passes
        // through unchanged and may stay null.
        var coherantInput = new EnergyFlowCoherentInput(
            input.ACLoadW ?? 0,
            input.BackupLoadW ?? 0,
            PVW,
            input.ThirdPartyW,
            gridW,
            batteryW,
            input.ConfiguredWithBatteries,
            batterySoC0to1,
            input.CtComms.GetValueOrDefault(),
            issues
        );

        // Build the EnergyFlow from the coherent input
        return EnergyFlowSculptor.Build(input, coherantInput);
    }

    /// <summary>
    /// Unlike Build, null dashboard data returns null instead of throwing.
    /// </summary>
    public static EnergyFlowExtendedDto? BuildForViewModels(DataForDashboard dataForDashboard, bool? configuredWithBatteries, bool supportsConnectedPV)
    {
        if (dataForDashboard == null)
        {
            return null;
        }

        (EnergyFlowInput input, EnergyFlow ef) = Build(dataForDashboard, configuredWithBatteries, supportsConnectedPV);

        // Besides the energy figures, the DTO carries status times, a battery-disabled flag that
        // is true only when a BatterySummary exists with status Disabled, and DRM0Enable
        // defaulting to false.
        return new EnergyFlowExtendedDto(input,
            new EnergyFlowDto2(
                ef.ACLoadW,
                ef.BackupLoadW,
                ef.PVW,
                ef.ThirdPartyW,
                ef.GridNegativeIsImportW,
                ef.HasBatteries,
                ef.BatteryNegativeIsChargingW,
                ef.BatterySoC0to1,
                ef.Issues,
                dataForDashboard!.LastStatusDateUtc,
                dataForDashboard?.WindowsTime,
                dataForDashboard?.BatterySummary?.Status == SystemStatusEnums.BatteryStatusValue.Disabled,
                dataForDashboard?.DRM0Enable ?? false
            )
        );
     
    }


    /// <summary>
    /// Input data for EnergyFlow can be incoherent. This sculpts a coherant input.
    /// 
    /// 
    /// API pattern : `Build([IncoherentCollectorOuput)` => EnergyFlow
    /// </summary>
    public static (EnergyFlowInput input, EnergyFlow) Build(DataForDashboard? dataForDashboard, bool? configuredWithBatteries, bool supportsConnectedPV)
    {
        // Throws on null, so BuildForViewModels must check first.
        if (dataForDashboard == null)
        {
            throw new ArgumentNullException(nameof(dataForDashboard));
        }

        var battery = dataForDashboard.BatterySummary;

        // Battery power and SoC arrive as double and are converted to Watt and decimal; a missing
        // battery summary leaves battery power, status and SoC null, and absent CTComms becomes
        // false.
        var input = new EnergyFlowInput(
            dataForDashboard.ACLoadP,
            dataForDashboard.BackupLoadP,
            supportsConnectedPV,
            dataForDashboard.PVP,
            dataForDashboard.ThirdPartyInverterP,
            dataForDashboard.GridStatus,
            dataForDashboard.GridP,
            configuredWithBatteries,
            battery?.P is double batteryP ? (Watt)batteryP : (Watt?)null,
            battery?.Status,
            battery?.SoC is double batterySoC ? (decimal)batterySoC : (decimal?)null,
            dataForDashboard.CTComms.GetValueOrDefault()
        );

        return Build(input);
    }

    /// <summary>
    /// Missing status, Disconnected and Disabled return early before any sign checks; the remaining
    /// statuses are checked against the sign of the power value, negative meaning charging.
    /// </summary>
    static (Watt? batteryW, List<EnergyFlowIssue>? issues, decimal? soc0to1) GetBattery(bool? configuredWithBatteries, Watt? batterPowerNegativeIsChargingW, SystemStatusEnums.BatteryStatusValue? status, double? soc0to100)
    {
        // SoC
        decimal? batterySoC0to1 = (decimal?)(soc0to100 ?? 0) / 100m;

        // No battery status: assume all battery data is missing
        if (!status.HasValue)
        {
            // Configured but without status, power is reported as 0 W plus an issue; unconfigured
            // gives null power and no issue.
            if (configuredWithBatteries == true)
            {
                return (0, [
                    EnergyFlowIssue.ConfiguredWithBatteriesTrueButNoBatteryData
                ], batterySoC0to1);
            }
            else
            {
                return (null, null, batterySoC0to1);
            }
        }

        // Disconnected discards the power value whatever it is; the issue is raised only when
        // batteries are explicitly configured.
        if (status == SystemStatusEnums.BatteryStatusValue.Disconnected)
        {
            if (configuredWithBatteries == true)
            {
                return (null, [
                    EnergyFlowIssue.ConfiguredWithBatteriesTrueButNoBatteryData
                ], batterySoC0to1);
            }
            else
            {
                return (null, null, batterySoC0to1);
            }
        }

        // Disabled returns no power and no issue regardless of configuration.
        if (status == SystemStatusEnums.BatteryStatusValue.Disabled)
        {
            return (batteryW: null, issues: null, batterySoC0to1);
        }

        var issues = new List<EnergyFlowIssue>();

        // Only an explicit false is flagged; an unknown (null) configuration is not.
        if (configuredWithBatteries != null && configuredWithBatteries == false)
        {
            issues.Add(EnergyFlowIssue.ConfiguredWithBatteriesFalseButBatteryDataPresent);
        }

        // Missing power is flagged here, and the Charging, Discharging and Idle cases below still
        // report it as 0 W.
        if (batterPowerNegativeIsChargingW is null)
        {
            issues.Add(EnergyFlowIssue.BatteryDataMissing);
        }

        switch (status)
        {
            // The result is never positive: +300 W becomes -300 W with BatteryDataWrongDirection,
            // while -300 W stays -300 W with no direction issue.
            case SystemStatusEnums.BatteryStatusValue.Charging:
                if (batterPowerNegativeIsChargingW == 0 || batterPowerNegativeIsChargingW == null)
                {
                    return (batteryW: 0, issues: issues, batterySoC0to1);
                }
                else
                {
                    if (batterPowerNegativeIsChargingW > 0)
                    {
                        issues.Add(EnergyFlowIssue.BatteryDataWrongDirection);
                    }

                    var neg = 0 - batterPowerNegativeIsChargingW.Value.Abs();
                    return (batteryW: neg, issues: issues, batterySoC0to1);
                }

            // Mirror of Charging: -200 W becomes 200 W with a direction issue, while 200 W stays
            // 200 W.
            case SystemStatusEnums.BatteryStatusValue.Discharging:
                if (batterPowerNegativeIsChargingW == 0 || batterPowerNegativeIsChargingW == null)
                {
                    return (batteryW: 0, issues: issues, batterySoC0to1);
                }
                else
                {
                    if (batterPowerNegativeIsChargingW < 0)
                    {
                        issues.Add(EnergyFlowIssue.BatteryDataWrongDirection);
                    }

                    return (batteryW: batterPowerNegativeIsChargingW.Value.Abs(), issues: issues, batterySoC0to1);
                }

            // Non-zero power while Idle keeps its reported value and sign, flagged
            // BatteryPowerButStatusIdle.
            case SystemStatusEnums.BatteryStatusValue.Idle:
                if (batterPowerNegativeIsChargingW == 0 || batterPowerNegativeIsChargingW == null)
                {
                    return (batteryW: 0, issues: issues, batterySoC0to1);
                }
                else
                {
                    issues.Add(EnergyFlowIssue.BatteryPowerButStatusIdle);
                    return (batteryW: batterPowerNegativeIsChargingW, issues: issues, batterySoC0to1);
                }

            case SystemStatusEnums.BatteryStatusValue.Disconnected:
                if (batterPowerNegativeIsChargingW == 0 || batterPowerNegativeIsChargingW == null)
                {
                    return (batteryW: null, issues: issues, batterySoC0to1);
                }
                else
                {
                    var w = batterPowerNegativeIsChargingW.Value;
                    if (Math.Abs(w.AsDecimal()) < 100)
                    {
                        // If the decive is not communicating via the CT it makes up random LowBatteryPower value
                        issues.Add(EnergyFlowIssue.LowBatteryPowerMayBeInacurrate);
                        return (null, issues: issues, batterySoC0to1);
                    }
                    else
                    {
                        // Otherwise, it sometimes has wrong values reported
                        issues.Add(EnergyFlowIssue.BatteryPowerButStatusDisconnected);
                        return (batteryW: batterPowerNegativeIsChargingW.Value, issues: issues, batterySoC0to1);
                    }
                }
        }

        // Statuses without a case pass the power through unchanged, including a null power value.
        issues.Add(EnergyFlowIssue.UnknownBatteryStatus);
        return (batteryW: batterPowerNegativeIsChargingW, issues: issues, batterySoC0to1);
    }

    /// <summary>
    /// Positive power means export and negative means import. A non-zero value is kept even when
    /// the status contradicts it, so the issue marks it rather than hiding it.
    /// </summary>
    static (Watt? gridW, EnergyFlowIssue? issue) GetGrid(Watt? gridW, SystemStatusEnums.GridStatusValue? gridStatus)
    {
        // GRID ##################

        if (gridW == null)
        {
            // Null power is expected only for Disconnected or Idle; any other status, including a
            // null status, yields IncoherentGridData.
            if (gridStatus == SystemStatusEnums.GridStatusValue.Disconnected || gridStatus == SystemStatusEnums.GridStatusValue.Idle)
            {
                return (null, null);
            }

            return (null, EnergyFlowIssue.IncoherentGridData);
        }

        // For zero power, Disconnected gives null so no grid value is reported, and Idle gives 0.
        // Import, Export, null or any other status gives 0 with an issue.
        if (gridW == 0)
        {
            if (gridStatus == SystemStatusEnums.GridStatusValue.Disconnected)
            {
                return (null, null);
            }
            else if (gridStatus == SystemStatusEnums.GridStatusValue.Idle)
            {
                return (0, null);
            }
            else
            {
                return (0, EnergyFlowIssue.IncoherentGridData);
            }
        }

        // For example, +800 W with Export is clean, while +800 W with Import keeps 800 W and is
        // flagged.
        if (gridW > 0)
        {
            if (gridStatus != SystemStatusEnums.GridStatusValue.Export)
            {
                return (gridW.Value, EnergyFlowIssue.IncoherentGridData);
            }
            else
            {

                return (gridW.Value, null);
            }

        }
        else
        {
            // For example, -1500 W with Import is clean, while -1500 W with Export keeps -1500 W
            // and is flagged.
            if (gridStatus != SystemStatusEnums.GridStatusValue.Import)
            {
                return (gridW.Value, EnergyFlowIssue.IncoherentGridData);
            }
            else
            {
                return (gridW.Value, null);
            }

        }

    }
}

/// <summary>
/// Holds readings as reported, possibly contradicting each other; the constructor stores them
/// without validation, and reconciliation happens in EnergyFlowFactory.Build.
/// </summary>
public class EnergyFlowInput
{
    public EnergyFlowInput(Watt? aCLoadW,
        Watt? backupLoadW,
        bool supportsConnectedPV,
        Watt? pVW,
        Watt? thirdPartyW,
        SystemStatusEnums.GridStatusValue? gridStatus,
        Watt? gridNegativeIsImportW,
        bool? configuredWithBatteries,
        Watt? batteryNegativeIsChargingW,
        SystemStatusEnums.BatteryStatusValue? batteryStatus,
        decimal? batterySoC0to100,
        bool? ctComms)
    {
        this.ACLoadW = aCLoadW;
        this.BackupLoadW = backupLoadW;
        this.SupportsConnectedPV = supportsConnectedPV;
        this.PVW = pVW;
        this.ThirdPartyW = thirdPartyW;
        this.GridStatus = gridStatus;
        this.GridNegativeIsImportW = gridNegativeIsImportW;
        this.ConfiguredWithBatteries = configuredWithBatteries;
        this.BatteryNegativeIsChargingW = batteryNegativeIsChargingW;
        this.BatteryStatus = batteryStatus;
        this.BatterySoC0to100 = batterySoC0to100;
        this.CtComms = ctComms;
    }

    public Watt? ACLoadW { get; }
    public Watt? BackupLoadW { get; }
    /// <summary>
    /// Decides whether PV is reported at all: when false, the coherent PV value is null.
    /// </summary>
    public bool SupportsConnectedPV { get; }
    public Watt? PVW { get; }
    public Watt? ThirdPartyW { get; }
    public SystemStatusEnums.GridStatusValue? GridStatus { get; }
    /// <summary>
    /// Negative means importing from the grid, positive means exporting.
    /// </summary>
    public Watt? GridNegativeIsImportW { get; }
    public bool? ConfiguredWithBatteries { get; }
    /// <summary>
    /// Negative means charging, positive means discharging.
    /// </summary>
    public Watt? BatteryNegativeIsChargingW { get; }
    public SystemStatusEnums.BatteryStatusValue? BatteryStatus { get; }
    /// <summary>
    /// On a 0–100 scale; GetBattery divides by 100 and turns a missing value into 0.
    /// </summary>
    public decimal? BatterySoC0to100 { get; }
    public bool? CtComms { get; }
}
