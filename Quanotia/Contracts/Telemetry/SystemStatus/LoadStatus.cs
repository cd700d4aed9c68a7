/*
 * Holds the cumulative all-time load energy as a decimal in kWh, together with the UTC and local
 * times it refers to. The energy comes either as a plain decimal or as a WattHour converted to
 * kilowatt-hours. The two timestamps use different JSON converters, and Clone returns a copy.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class LoadStatus : ICloneable
    {
        private decimal? allTimeTotalEnergy;

        public LoadStatus()
        {
        }

        /// <summary>
        /// Stores the decimal unchanged. The local timestamp is optional and defaults to null.
        /// </summary>
        public LoadStatus(
            decimal? allTimeTotalE,
            DateTime? allTimeEUtc,
            DateTime? allTimeELocal = default)
        {
            this.AllTimeTotalE = allTimeTotalE;
            this.AllTimeEUtc = allTimeEUtc;
            this.AllTimeELocal = allTimeELocal;
        }

        public LoadStatus(
            WattHour? allTimeTotalE,
            DateTime? allTimeEUtc,
            DateTime? allTimeELocal = default)
        {
            // AsDecimal with WattHour.Kilo and 2 turns the quantity into kWh, matching the Units
            // label. It is called on the nullable value, so that extension decides what a null
            // input becomes.
            this.AllTimeTotalE = allTimeTotalE.AsDecimal(WattHour.Kilo, 2);
            this.AllTimeEUtc = allTimeEUtc;
            this.AllTimeELocal = allTimeELocal;
        }

        [SystemStatus(
            MinValue = 0,
            LogLevel = LogLevels.LEVEL2,
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            Units = "kWh")]
        [Display(
            Name = "All time total combined load",
            Description = "Cumulative load energy")]
        public decimal? AllTimeTotalE
        {
            get
            {
                return this.allTimeTotalEnergy;
            }

            set
            {
                this.allTimeTotalEnergy = value;
            }
        }

        /// <summary>
        /// MemberwiseClone gives a complete copy here because every member is a nullable value type
        /// (decimal? and DateTime?), so no references are shared.
        /// </summary>
        public object Clone()
        {
            var clone = (LoadStatus)this.MemberwiseClone();

            return clone;
        }

        /// <summary>
        /// The UTC and local times are serialised by separate converters, so each one controls its
        /// own JSON format.
        /// </summary>
        [SystemStatus(
            LogLevel = LogLevels.LEVEL3,
            Role = Roles.SYSTEM_ADMIN,
            Visibility = Visibilities.DETAILED)]
        [Display(Name = "All time total combined load (timestamp Utc)")]
        [JsonConverter(typeof(UtcTimestampConverter))]
        public DateTime? AllTimeEUtc { get; set; }

        [SystemStatus(
            LogLevel = LogLevels.LEVEL3,
            Role = Roles.SYSTEM_ADMIN,
            Visibility = Visibilities.DETAILED)]
        [Display(Name = "All time total combined load (timestamp local)")]
        [JsonConverter(typeof(SystemStatusLocalTimstamConverter))]
        public DateTime? AllTimeELocal { get; set; }
    }
}
