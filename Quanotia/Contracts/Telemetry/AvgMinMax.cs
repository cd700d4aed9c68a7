/*
 * Holds one measured quantity as nullable average, minimum, maximum and instantaneous decimal
 * readings.
 */
namespace Quanotia.Contracts.Telemetry {
    public class AvgMinMax {
        public decimal? Average { get; set; }
        
        public decimal? Min { get; set; }
        
        public decimal? Max { get; set; }
        
        public decimal? Instantaneous { get; set; }
    }
}
