using Quanotia.Units;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Data transfer for CSIP meter phase data.
    /// </summary>
    public class CsipMeterPhaseData
    {
        /// <summary>
        /// Creates a new instance of CsipMeterPhaseData.
        /// </summary>
        /// <param name="phase"></param>
        /// <param name="siteVoltage"></param>
        /// <param name="siteFrequency"></param>
        /// <param name="siteRealPower"></param>
        /// <param name="siteReactivePower"></param>
        /// <param name="derRealPower"></param>
        /// <param name="derReactivePower"></param>
        public CsipMeterPhaseData(string phase, Volt siteVoltage, Frequency siteFrequency, Watt siteRealPower, VoltAmpsReactive siteReactivePower, Watt derRealPower, VoltAmpsReactive derReactivePower)
        {
            Phase = phase;
            SiteVoltage = siteVoltage;
            SiteFrequency = siteFrequency;
            SiteRealPower = siteRealPower;
            SiteReactivePower = siteReactivePower;
            DerRealPower = derRealPower;
            DerReactivePower = derReactivePower;
        }

        /// <summary>
        /// 1 of 3 phases, or null for a single meter.
        /// </summary>
        public string Phase { get; set; }

        public Volt SiteVoltage { get; set; }
        public Frequency SiteFrequency { get; set; }
        public Watt SiteRealPower { get; set; }
        public VoltAmpsReactive SiteReactivePower { get; set; }

        /// <summary>
        /// Inverter output, as opposed to the site's grid-connection values above.
        /// </summary>
        public Watt DerRealPower { get; set; }
        public VoltAmpsReactive DerReactivePower { get; set; }
    }
}
