/*
 * Mutable record linking a product serial number and its owner, group and user ids to a
 * configuration type and an access type.
 */
using Quanotia.Dashboard;

namespace Quanotia.Contracts.Product
{
    public class ProductAccessTypes
    {
        public string SerialNumber { get; set; }
        public string ProductOwnerId { get; set; }
        public string GroupOwnerId { get; set; }
        public string UserId { get; set; }
        public ConfigurationType ConfigurationType { get; set; }
        public AccessType AccessType { get; set; }

    }
}
