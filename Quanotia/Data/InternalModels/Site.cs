/*
 * Minimal site row holding id, serial number and Nmi, all as strings.
 */
namespace Quanotia.Data.InternalModels
{
    internal class Site
    {
        public string Id { get; set; }
        public string SerialNumber { get; set; }
        
        public string Nmi { get; set; }
    }
}
