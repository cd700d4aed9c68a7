/*
 * Holds one day of site energy figures in kWh as settable properties. Six quantities appear in
 * four groups: validated, original, average and final. The quantities are consumption, export,
 * import, generation, battery charged and battery discharged. Each final value is paired with an
 * int Adjusted field, and every kWh value is a nullable double, so a missing figure stays distinct
 * from zero.
 */
using System;

namespace Quanotia.Data.Models
{
    using System.Diagnostics;

    [DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
    public class DailySiteDataBigDto
    {
        /// <summary>
        /// Day is a plain DateTime; nothing here strips its time part or fixes its Kind.
        /// </summary>
        public DateTime Day { get; set; }
        public double? ValidatedConsumptionkWh { get; set; }
        public double? ValidatedExportkWh { get; set; }
        public double? ValidatedImportkWh { get; set; }
        public double? ValidatedGenerationkWh { get; set; }
        public double? ValidatedBatteryChargedkWh { get; set; }
        public double? ValidatedBatteryDischargedkWh { get; set; }

        public double? OriginallConsumptionkWh { get; set; }
        public double? OriginalExportkWh { get; set; }
        public double? OriginalImportkWh { get; set; }
        public double? OriginalGenerationkWh { get; set; }
        public double? OriginalBatteryChargedkWh { get; set; }
        public double? OriginalBatteryDischargedkWh { get; set; }

        public double? AverageConsumptionkWh { get; set; }
        public double? AverageExportkWh { get; set; }
        public double? AverageImportkWh { get; set; }
        public double? AverageGenerationkWh { get; set; }
        public double? AverageBatteryChargedkWh { get; set; }
        public double? AverageBatteryDischargedkWh { get; set; }

        /// <summary>
        /// Each final kWh value is followed by its int Adjusted partner; the ints are not nullable,
        /// so they read 0 when never set, even if the paired kWh value is null.
        /// </summary>
        public double? ConsumptionkWh { get; set; }
        public int ConsumptionAdjusted { get; set; }
        public double? ExportkWh { get; set; }
        public int ExportAdjusted { get; set; }
        public double? ImportkWh { get; set; }
        public int ImportAdjusted { get; set; }
        public double? GenerationkWh { get; set; }
        public int GenerationAdjusted { get; set; }
        public double? BatteryChargedkWh { get; set; }
        public int BatteryChargedAdjusted { get; set; }
        public double? BatteryDischargedkWh { get; set; }
        public int BatteryDischargedAdjusted { get; set; }

        /// <summary>
        /// The class does not override ToString, so the debugger shows what object.ToString returns
        /// for this type.
        /// </summary>
        private string GetDebuggerDisplay()
        {
            return ToString();
        }
    }
}
