/*
 * Summarises seven days of history for a site: a total, a percentage comparison, per-day data
 * points and a chart flag; id and data must not be null.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Dashboard
{
    public class SevenDayHistoryDto
    {
        public SevenDayHistoryDto(
            string id,
            decimal pastSevenDaysWh,
            decimal percentageComparisonPastSevenDays,
            IEnumerable<DayPowerPairDto> data,
            bool applyChartSafeDataFeature)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            // The pastSevenDaysWh argument is stored unchanged in PastSevenDaysWatts; no unit
            // conversion takes place here.
            PastSevenDaysWatts = pastSevenDaysWh;
            PercentageComparisonPastSevenDays = percentageComparisonPastSevenDays;
            Data = data ?? throw new ArgumentNullException(nameof(data));
            ApplyChartSafeDataFeature = applyChartSafeDataFeature;
        }

        public string Id { get; }

        public decimal PastSevenDaysWatts { get; }

        public decimal PercentageComparisonPastSevenDays { get; }

        public IEnumerable<DayPowerPairDto> Data { get; }

        public bool ApplyChartSafeDataFeature { get; }
    }
}
