/*
 * Carries optional site settings: whether a third-party inverter is measured, its export CT, and
 * the site import and export limits in watts. Any of them may be null.
 */
using Newtonsoft.Json;
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry
{
    public class SiteTelemetry
    {
        public SiteTelemetry()
        {
        }

        /// <summary>
        /// Json.NET builds instances through this constructor, matching parameter names to JSON
        /// properties; properties missing from the JSON arrive as null.
        /// </summary>
        [JsonConstructor]
        public SiteTelemetry(bool? measuringThirdPartyInverter, int? thirdPartyExportCt, Watt? siteImportLimitW, Watt? siteExportLimitW)
        {
            MeasuringThirdPartyInverter = measuringThirdPartyInverter;
            ThirdPartyExportCt = thirdPartyExportCt;
            SiteImportLimitW = siteImportLimitW;
            SiteExportLimitW = siteExportLimitW;
        }

        [JsonProperty]
        public bool? MeasuringThirdPartyInverter { get; private set; }

        [JsonProperty]
        public int? ThirdPartyExportCt { get; private set; }

        [JsonProperty]
        public Watt? SiteImportLimitW { get; private set; }

        [JsonProperty]
        public Watt? SiteExportLimitW { get; private set; }
    }
}
