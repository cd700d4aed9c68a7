using System;
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Energy totals are whole numbers, and each is null when not reported.
    /// </summary>
    public class MeterChannelEnergy
    {
        public int ChannelId { get; set; }
        
        public int? ImportEnergy { get; set; }
        
        public int? ExportEnergy { get; set; }

        /// <summary>
        /// Kept as sent and not computed here from import and export.
        /// </summary>
        public int? NetEnergy { get; set; }
        
        /// <summary>
        /// Used for an index value in an array
        /// </summary>
        public int Index { get; set; }
    }
}
