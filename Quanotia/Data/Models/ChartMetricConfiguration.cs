/*
 * Holds immutable flags that tell ChartDataPoint whether to include the battery and solar series,
 * along with a timezone string.
 */
namespace Quanotia.Data.Models
{
    public class ChartMetricConfiguration
    {
        public ChartMetricConfiguration(string timezone, bool hasBattery, bool hasSolar)
        {
            Timezone = timezone;
            HasBattery = hasBattery;
            HasSolar = hasSolar;
        }

        public string Timezone { get; }
        public bool HasBattery { get; }
        public bool HasSolar { get; }
    }
}
