/*
 * Declares telemetry queries that aggregate site or device power and energy between two points in
 * time. NodaTime Instants mark the UTC boundaries, and most members take an optional cancellation
 * token.
 */
using NodaTime;
using Quanotia.Dashboard;
using Quanotia.Data.Models;
using Quanotia.Units;

namespace Quanotia.Data.TelemetryRepository;

public interface ITelemetryRepository
{
    /// <summary>
    /// Average backup and solar power over the supplied period.
    /// </summary>
    Task<SolarAndBackupPairDto> GetAverageBackupAndSolarPowerBetweenAsync(
        string publicSiteId,
        Instant startUtc,
        Instant endUtc,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Computes the same averages as the site query, but is keyed by a device serial number instead
    /// of a public site id.
    /// </summary>
    Task<SolarAndBackupPairDto> GetDeviceAverageBackupAndSolarPowerBetweenAsync(
        string serialNumber,
        Instant startUtc,
        Instant endUtc,
        CancellationToken cancellationToken = default);

    Task<IReadOnlyList<TelemetryDataPoint<SiteSummaryDataPointDto>>> GetSitePowerSummaryBetweenAsync(
        string publicSiteId,
        Instant startUtc,
        Instant endUtc,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns total device consumption, battery energy and an optional energy meter group id, and
    /// this overload takes a site id plus DataForDashboard.
    /// </summary>
    Task<(WattHour totalDeviceEnergyConsumption, WattHour batteryEnergy, string? energyMeterGroupId)>
        GeBatteryEnergyDischargedSinceMidnightAsync(
            string publicSiteId,
            Instant nowUtc,
            DataForDashboard dataForDashboard,
            CancellationToken cancellationToken);

    /// <summary>
    /// Returns the same tuple, but starts from an AllAboutSiteOverview instead of a site id, and
    /// its token is required.
    /// </summary>
    Task<(WattHour totalDeviceEnergyConsumption, WattHour batteryEnergy, string? energyMeterGroupId)>
        GetBatteryEnergyDischargedSinceMidnightAsync(
            AllAboutSiteOverview siteOverview,
            Instant nowUtc,
            CancellationToken cancellationToken);
}
