/*
 * Record pairing a battery power target in watts with a percentage limit.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry;

public record SiteCoordinatorTarget(Watt BatteryPowerTarget, decimal LimitPercent);
