/*
 * Holds one subscriber's power constraint for one site over a UTC start and end window. It carries
 * active and apparent import and export limits as Watt values, reactive support ratios, battery
 * and generation limits as integers, the phase as a string, and apparent-power and network-level
 * flags.
 */
using NodaTime;
using Quanotia.Dashboard;
using Quanotia.Units;
using System;

namespace Quanotia.Data.Models
{
    public class SiteSubscriberConstraint
    {
        public Guid Id { get; set; }

        public Guid SiteId { get; set; }

        public int SubscriberId { get; set; }

        public string SourceReferenceId { get; set; }

        public DateTime PublishedTimeUtc { get; set; }

        public DateTime StartTimeUtc { get; set; }

        public DateTime EndTimeUtc { get; set; }

        public string Phase { get; set; }

        public bool ApparentPowerMode { get; set; }

        /// <summary>
        /// Null means no value is set for this limit; nothing here chooses between active and
        /// apparent limits from ApparentPowerMode.
        /// </summary>
        public Watt? ImportActivePowerConstraint { get; set; }

        public Watt? ExportActivePowerConstraint { get; set; }

        public decimal? ImportReactivePowerSupportRatio { get; set; }

        public decimal? ExportReactivePowerSupportRatio { get; set; }

        public Watt? ImportApparentPowerConstraint { get; set; }

        public Watt? ExportApparentPowerConstraint { get; set; }

        public int? MaxDischargePowerW { get; set; }

        public int? MaxChargePowerW { get; set; }

        public int? MaxGenerationPowerVA { get; set; }

        public bool IsNetworkLevel { get; set; }
    }
}
