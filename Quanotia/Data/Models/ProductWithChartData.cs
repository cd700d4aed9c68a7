/*
 * Couples a device description with its installation date and its chart points. The constructor
 * derives a Unix-seconds copy of the date so both forms stay consistent.
 */
using System;
using System.Collections.Generic;
using NodaTime;
using Quanotia.Dashboard;

namespace Quanotia.Data.Models
{
    public class ProductWithChartData
    {
        public ProductWithChartData(
            BaseAboutDevice baseAboutDevice,
            DateTime installationDateUtc,
            IEnumerable<ChartDataPoint> chartData
            )
        {
            BaseAboutDevice = baseAboutDevice;
            InstallationDateUtc = installationDateUtc;
            // Instant.FromDateTimeUtc throws if the DateTime's Kind is not Utc. The result is in
            // whole seconds, so any fractional second is dropped.
            InstallationDateEpoch = Instant.FromDateTimeUtc(InstallationDateUtc).ToUnixTimeSeconds();
            // Stores the sequence reference as given. A lazily built sequence is enumerated again
            // on each read.
            ChartData = chartData;
        }
        public BaseAboutDevice BaseAboutDevice { get; }
        public DateTime InstallationDateUtc { get; }
        public long InstallationDateEpoch { get; }
        public IEnumerable<ChartDataPoint> ChartData { get; }
    }
}
