using NodaTime;
using Quanotia.Data.Models;

namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// One product's energy totals for one site-local day, each with whether it was measured
    /// (accurate) or estimated. Battery totals are null for a product without a battery.
    /// </summary>
    public class TotalsDto
    {
        public LocalDate Date { get; set; }
        public int UsageWh { get; set; }
        public bool UsageIsAccurate { get; set; }
        public int SoldWh { get; set; }
        public bool SoldIsAccurate { get; set; }
        public int BoughtWh { get; set; }
        public bool BoughtIsAccurate { get; set; }
        public int GenerationWh { get; set; }
        public bool GenerationIsAccurate { get; set; }
        public int? BatteryChargedWh { get; set; }
        public bool BatteryChargedIsAccurate { get; set; }
        public int? BatteryDischargedWh { get; set; }
        public bool BatteryDischargedIsAccurate { get; set; }

        public DailySiteTotalsDto AsPublicDto() => new DailySiteTotalsDto(Date,
            new EnergyVal(UsageWh, UsageIsAccurate),
            new EnergyVal(SoldWh, SoldIsAccurate),
            new EnergyVal(BoughtWh, BoughtIsAccurate),
            new EnergyVal(GenerationWh, GenerationIsAccurate),
            BatteryChargedWh.HasValue ? new EnergyVal(BatteryChargedWh.Value, BatteryChargedIsAccurate) : (EnergyVal?)null,
            BatteryDischargedWh.HasValue ? new EnergyVal(BatteryDischargedWh.Value, BatteryDischargedIsAccurate) : (EnergyVal?)null);
    }
}
