/*
 * Holds one row of a compliance report and turns it into a CSV line whose fifteen columns follow
 * the same order as the header from GetCSVFileHeader. A row is built once through either
 * constructor and then only read, since every property is get-only.
 */
using System;

namespace Quanotia.Api.OperatingEnvelope
{
    public class OperatingEnvelopeComplianceReportRow
    {
        /// <summary>
        /// Fills every column; any nullable value left null prints as an empty CSV field.
        /// </summary>
        public OperatingEnvelopeComplianceReportRow(
            string nMI,
            string siteId,
            int? sitePowerW,
            DateTime? lastConnectionUtc,
            string addressLineOne,
            string addressLineTwo,
            string state,
            string postCode,
            string suburb,
            bool? siteExportLimitEnabled,
            int? siteExportLimitW,
            string isDisconnected,
            string isOnline,
            string generationStatus,
            string comment)
        {
            NMI = nMI;
            SiteId = siteId;
            SitePowerW = sitePowerW;
            LastConnectionUtc = lastConnectionUtc;
            AddressLineOne = addressLineOne;
            AddressLineTwo = addressLineTwo;
            State = state;
            PostCode = postCode;
            Suburb = suburb;
            SiteExportLimitEnabled = siteExportLimitEnabled;
            SiteExportLimitW = siteExportLimitW;
            IsDisconnected = isDisconnected;
            IsOnline = isOnline;
            GenerationStatus = generationStatus;
            Comment = comment;
        }

        /// <summary>
        /// Leaves every column except NMI, SiteId and Comment at null, so ToCSVRecord writes empty
        /// fields for them.
        /// </summary>
        public OperatingEnvelopeComplianceReportRow(
            string nMI,
            string siteId,
            string comment)
        {
            NMI = nMI;
            SiteId = siteId;
            Comment = comment;
        }

        public string NMI { get; }
        public string SiteId { get; }
        public int? SitePowerW { get; }
        public DateTime? LastConnectionUtc { get; }
        public string AddressLineOne { get; }
        public string AddressLineTwo { get; }
        public string State { get; }
        public string PostCode { get; }
        public string Suburb { get; }
        public bool? SiteExportLimitEnabled { get; }
        public int? SiteExportLimitW { get; }
        public string IsDisconnected { get; }
        public string IsOnline { get; }
        public string GenerationStatus { get; }
        public string Comment { get; }

        /// <summary>
        /// Text columns are wrapped in double quotes while SitePowerW and SiteExportLimitW are
        /// written bare; LastConnectionUtc uses a custom pattern in which T and Z are copied as
        /// literal characters, and a null bool prints as an empty quoted field rather than True or
        /// False.
        /// </summary>
        public string ToCSVRecord() =>
            $"\"{NMI}\",\"{SiteId}\",{SitePowerW},\"{LastConnectionUtc:yyyy-MM-ddTHH:mm:ssZ}\"," +
            $"\"{AddressLineOne}\",\"{AddressLineTwo}\",\"{State}\",\"{PostCode}\",\"{Suburb}\"," +
            $"\"{SiteExportLimitEnabled}\",{SiteExportLimitW},\"{IsDisconnected}\",\"{IsOnline}\"," +
            $"\"{GenerationStatus}\",\"{Comment}\"";

        /// <summary>
        /// Any column added to ToCSVRecord needs a matching name here in the same position.
        /// </summary>
        public static string GetCSVFileHeader() =>
            "NMI,SiteId,SitePowerW,LastConnectionUtc,AddressLineOne,AddressLineTwo,State,PostCode,Suburb," +
            "SiteExportLimitEnabled,SiteExportLimitW,IsDisconnected,IsOnline,GenerationStatus,Comment";
    }
}
