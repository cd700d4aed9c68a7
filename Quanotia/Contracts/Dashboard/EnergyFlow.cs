/*
 * Holds one snapshot of power flows (AC load, backup load, PV, third-party, grid and battery),
 * plus whether batteries exist, the battery state of charge and a set of issues. Every value is
 * set once through the constructor and is read-only afterwards. Sign conventions are carried in
 * the property names: a negative grid value means import and a negative battery value means
 * charging. The obsolete members turn watt readings into unsigned kilowatts truncated to whole
 * hundreds of watts, and DeduceGridStatus maps the signed grid reading to a status value.
 */
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Units;
using System;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;

namespace Quanotia.Contracts.Dashboard
{
    public class EnergyFlow
    {
        public EnergyFlow(Watt aCLoadW, Watt backupLoadW, Watt? pVW, Watt? thirdPartyW, bool hasBatteries, Watt? gridNegativeIsImportW, Watt? batteryNegativeIsChargingW, decimal? batterySoC0to1, EnergyFlowIssue[] issues)
        {
            ACLoadW = aCLoadW;
            BackupLoadW = backupLoadW;
            PVW = pVW;
            ThirdPartyW = thirdPartyW;
            GridNegativeIsImportW = gridNegativeIsImportW;
            HasBatteries = hasBatteries;
            BatteryNegativeIsChargingW = batteryNegativeIsChargingW;
            BatterySoC0to1 = batterySoC0to1;
            Issues = issues;
        }

        public Watt ACLoadW { get; }
        public Watt BackupLoadW { get; }

        public Watt? PVW { get; }

        public Watt? ThirdPartyW { get; }
        public Watt? GridNegativeIsImportW { get; }
        public bool HasBatteries { get; }
        public Watt? BatteryNegativeIsChargingW { get; }
        public decimal? BatterySoC0to1 { get; }

        public EnergyFlowIssue[] Issues { get; }

        [Obsolete("Only for V1 Dashboard")]
        public bool IsBalanced { get; } = true;

        [Obsolete("Only for V1 Dashboard")]
        public decimal ACLoadkW => ToKiloWattsTruncated(ACLoadW);

        [Obsolete("Only for V1 Dashboard")]
        public decimal BackupLoadkW => ToKiloWattsTruncated(BackupLoadW);

        [Obsolete("Only for V1 Dashboard")]
        public decimal PVkW => ToKiloWattsTruncated(PVW);

        [Obsolete("Only for V1 Dashboard")]
        public decimal GridkW => ToKiloWattsTruncated(GridNegativeIsImportW);

        [Obsolete("Only for V1 Dashboard")]
        public decimal BatterykW => ToKiloWattsTruncated(BatteryNegativeIsChargingW);

        [Obsolete("Only for V1 Dashboard")]
        public static decimal Truncate100(Watt? v)
        {
            // The absolute value drops the sign, so import and export look alike, and null counts
            // as 0. Casting to int truncates toward zero: 1,234 W gives 12.34, then 12, then
            // 1,200; -1,299 W also gives 1,200.
            return (int)(Math.Abs(v?.AsDecimal() ?? 0m) / 100) * 100;
        }

        [Obsolete("Only for V1 Dashboard")]
        public static decimal ToKiloWattsTruncated(Watt? value)
        {
            // For example, 1,234 W is truncated to 1,200 and then divided to give 1.2 kW, while
            // null gives 0.
            return Truncate100(value) / 1000;
        }

        public static GridStatusValue DeduceGridStatus(Watt? negativeIsImportW)
        {
            // Null gives Unknown, exactly 0 gives Idle, below 0 gives Import and above 0 gives
            // Export, so a reading of -500 W reports Import.
            return
                !negativeIsImportW.HasValue
                    ? GridStatusValue.Unknown
                    : (
                        negativeIsImportW == (Watt)0
                            ? GridStatusValue.Idle
                            : (negativeIsImportW < (Watt)0
                                ? GridStatusValue.Import
                                : GridStatusValue.Export)
                    );
        }
    }
}
