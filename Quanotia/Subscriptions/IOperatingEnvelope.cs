/*
 * Read-only view of one operating envelope: an id, publish and start timestamps with an int
 * duration, phase and mode strings, and nullable import and export power constraints and reactive
 * support ratios.
 */
namespace Quanotia.Subscriptions
{
    public interface IOperatingEnvelope
    {
        string Id { get; }

        long PublishedTimestamp { get; }

        string Phase { get; }

        string Mode { get; }

        long StartTimestamp { get; }

        int Duration { get; }

        decimal? ImportActivePowerConstraint { get; }

        decimal? ExportActivePowerConstraint { get; }

        decimal? ImportReactivePowerSupportRatio { get; }

        decimal? ExportReactivePowerSupportRatio { get; }

        decimal? ImportApparentPowerConstraint { get; }

        decimal? ExportApparentPowerConstraint { get; }
    }
}
