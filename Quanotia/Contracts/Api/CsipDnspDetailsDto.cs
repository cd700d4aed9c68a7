/*
 * Carries settable details for a DNSP record: ids, name, state code, whole-number export limits
 * whose names end in W, a flag and a service test URL.
 */
namespace Quanotia.Contracts.Api
{
    public class CsipDnspDetailsDto
    {
        public int DnspId { get; set; }
        public string DnspName { get; set; }
        public int SubscriberId { get; set; }
        public string StateCode { get; set; }
        public int ExportLimitFixedW { get; set; }
        public int ExportLimitFlexibleInitialW { get; set; }
        public int ExportLimitFlexibleMaxW { get; set; }
        public bool IsIncludingSBs { get; set; }
        public string ServiceTestUrl { get; set; }
    }
}
