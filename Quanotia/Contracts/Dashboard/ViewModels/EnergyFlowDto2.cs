/*
 * Holds one snapshot of site power flows for a dashboard view, with signed grid and battery power
 * and the statuses that describe them. The main constructor derives grid and battery status from
 * the raw, possibly null readings and stores missing readings as 0. The JSON constructor takes
 * stored statuses as they are. The static helpers turn statuses into display text.
 */
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Units;

namespace Quanotia.Contracts.Dashboard.ViewModels;

public class EnergyFlowDto2
{
    /// <summary>
    /// Statuses are computed from the nullable inputs before those inputs are coalesced to 0, so
    /// DeduceBatteryStatus can tell a missing battery reading (Offline) from a real 0 W reading
    /// (Idle).
    /// </summary>
    public EnergyFlowDto2(
        Watt aCLoadW,
        Watt backupLoadW,
        Watt? pVW,
        Watt? thirdPartyW,
        Watt? gridNegativeIsImportW,
        bool hasBatteries,
        Watt? batteryNegativeIsChargingW,
        decimal? batterySoC0to1,
        EnergyFlowIssue[] issues,
        Instant atUtc,
        DateTime? atLocal,
        bool batteriesDisabled,
        bool drm0Enable = false
    )
    {
        ACLoadW = aCLoadW;
        BackupLoadW = backupLoadW;
        PVW = pVW;
        ThirdPartyW = thirdPartyW;
        GridStatus = EnergyFlow.DeduceGridStatus(gridNegativeIsImportW);
        GridNegativeIsImportW = gridNegativeIsImportW ?? 0;

        BatteryNegativeIsChargingW = batteryNegativeIsChargingW ?? 0;
        HasBatteries = hasBatteries;
        BatteryStatus = DeduceBatteryStatus(hasBatteries, batteryNegativeIsChargingW, batteriesDisabled);
        BatterySoC0to1 = batterySoC0to1;

        Issues = issues;

        AtUtc = atUtc;
        AtLocal = atLocal;
        DRM0Enable = drm0Enable;
    }

    /// <summary>
    /// Used by Newtonsoft.Json to rebuild a stored instance with its saved statuses instead of
    /// deriving them again. DRM0Enable has no parameter here and no setter, so it stays false on
    /// this path.
    /// </summary>
    [JsonConstructor]
    public EnergyFlowDto2(
        Watt aCLoadW,
        Watt backupLoadW,
        Watt? pVW,
        Watt? thirdPartyW,
        SystemStatusEnums.GridStatusValue gridStatus,
        Watt gridNegativeIsImportW,
        bool hasBatteries,
        Watt batteryNegativeIsChargingW,
        SystemStatusEnums.BatteryStatusValue? batteryStatus,
        decimal? batterySoC0to1,
        EnergyFlowIssue[] issues,
        Instant atUtc,
        DateTime? atLocal
    )
    {
        ACLoadW = aCLoadW;
        BackupLoadW = backupLoadW;
        PVW = pVW;
        ThirdPartyW = thirdPartyW;
        GridStatus = gridStatus;
        GridNegativeIsImportW = gridNegativeIsImportW;
        HasBatteries = hasBatteries;
        BatteryNegativeIsChargingW = batteryNegativeIsChargingW;
        BatteryStatus = batteryStatus;
        BatterySoC0to1 = batterySoC0to1;
        Issues = issues;
        AtUtc = atUtc;
        AtLocal = atLocal;
    }

    public Watt ACLoadW { get; }
    public Watt BackupLoadW { get; }
    public Watt? PVW { get; }
    public Watt? ThirdPartyW { get; }
    public SystemStatusEnums.GridStatusValue GridStatus { get; }
    public Watt GridNegativeIsImportW { get; }
    public bool HasBatteries { get; }
    public Watt BatteryNegativeIsChargingW { get; }
    public SystemStatusEnums.BatteryStatusValue? BatteryStatus { get; }
    public decimal? BatterySoC0to1 { get; }
    public EnergyFlowIssue[] Issues { get; }
    public Instant AtUtc { get; }
    public DateTime? AtLocal { get; }
    public bool DRM0Enable { get; }

    public static string? GetBatteryStatusString(EnergyFlowDto2 flow)
    {
        // Returns "No Battery" whenever HasBatteries is false, regardless of BatteryStatus;
        // otherwise it returns the status name, or null when no status is set.
        return !flow.HasBatteries ? "No Battery" : flow.BatteryStatus?.ToString();
    }

    public static string GetGridStatusString(SystemStatusEnums.GridStatusValue status)
    {
        // Disconnected, Idle, Import and Export get display words, with import shown as Buying and
        // export as Selling; any other value falls back to its enum name.
        if (status == SystemStatusEnums.GridStatusValue.Disconnected)
        {
            return "Disconnected";
        }

        if (status == SystemStatusEnums.GridStatusValue.Idle)
        {
            return "Idle";
        }

        if (status == SystemStatusEnums.GridStatusValue.Import)
        {
            return "Buying";
        }

        if (status == SystemStatusEnums.GridStatusValue.Export)
        {
            return "Selling";
        }

        return status.ToString();
    }

    private static SystemStatusEnums.BatteryStatusValue? DeduceBatteryStatus(
        bool hasBatteries, Watt? negativeIsImportW, bool batteriesDisabled
    )
    {
        // Checked in order: disabled wins even with no batteries, then no batteries gives null,
        // then a null reading gives Offline. Otherwise the sign decides: 0 is Idle, -500 W is
        // Charging and 800 W is Discharging.
        return batteriesDisabled
            ? SystemStatusEnums.BatteryStatusValue.Disabled
            : !hasBatteries
                ? (SystemStatusEnums.BatteryStatusValue?)null
                : negativeIsImportW == null
                    ? SystemStatusEnums.BatteryStatusValue.Offline
                    : negativeIsImportW == 0
                        ? SystemStatusEnums.BatteryStatusValue.Idle
                        : negativeIsImportW < 0
                            ? SystemStatusEnums.BatteryStatusValue.Charging
                            : SystemStatusEnums.BatteryStatusValue.Discharging;
    }
}
