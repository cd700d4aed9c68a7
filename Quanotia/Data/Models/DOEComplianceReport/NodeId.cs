namespace Quanotia.Data.Models.DOEComplianceReport
{
    /// <summary>
    /// One node of a compliance report: a site, by its public id and its NMI. Settable so a stored
    /// run can be read back by a serializer.
    /// </summary>
    public class NodeId
    {
        public NodeId()
        {
        }

        public NodeId(string publicSiteId, string nmi)
        {
            PublicSiteId = publicSiteId;
            NMI = nmi;
        }

        public string PublicSiteId { get; set; }
        public string NMI { get; set; }
    }
}
