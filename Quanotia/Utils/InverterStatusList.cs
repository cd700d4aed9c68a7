/*
 * Inverter status text kept as constants. Three of the values contain spaces, so those strings
 * differ from their field names; for example, PermanentlyOffline holds "Permanently Offline".
 */
namespace Quanotia.Utils
{
    public static class InverterStatusList
    {
        public const string Warranty = "Warranty";
        public const string PermanentlyOffline = "Permanently Offline";
        public const string Unregistered = "Unregistered";
        public const string PendingInstall = "Pending Install";
        public const string Offline = "Offline";
        public const string RequiresAttention = "Requires Attention";
        public const string Healthy = "Healthy";
        public const string Unknown = "Unknown";
    }
}
