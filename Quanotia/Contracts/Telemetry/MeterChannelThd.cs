/*
 * Groups a channel's total harmonic distortion reading with a list of per-harmonic readings, each
 * keyed by HarmonicId and holding nullable average, minimum, maximum and instantaneous values.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry {
    public class MeterChannelThd {
        public MeterHarmonicData Thd { get; set; }
        
        public List<MeterHarmonicData> Harmonics { get; set; }
    }
    
    public class MeterHarmonicData {
        public int HarmonicId { get; set; }
        
        public decimal? Average { get; set; }
        
        public decimal? Min { get; set; }
        
        public decimal? Max { get; set; }
        
        public decimal? Instantaneous { get; set; }
    }
}
