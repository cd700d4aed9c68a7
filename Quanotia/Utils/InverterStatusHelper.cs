/*
 * Maps an inverter's flags to one display status, checking conditions in a fixed priority so the
 * first true one wins.
 */
namespace Quanotia.Utils
{
    public static class InverterStatusHelper
    {
        /// <summary>
        /// An address counts as registered when it holds text other than commas. The unit is
        /// pending when the address is not just a comma, it is not off comms, and no status has
        /// arrived yet.
        /// </summary>
        public static string MakeInverterStatus(bool? isInWarranty, bool? isOffComms, string address,
            bool receivedAtLeastOneSystemStatus, bool hasErrors, bool isOnline)
            => MakeInverterStatus(
                isInWarranty ?? false,
                isOffComms ?? false,
                (!string.IsNullOrWhiteSpace(address) && address.Replace(",", "").Trim() != ""),
                (address ?? "").Trim() != "," && (!(isOffComms ?? false)) && !receivedAtLeastOneSystemStatus, hasErrors,
                isOnline);

        public static string MakeInverterStatus(bool isInWarranty, bool isOffComms, bool isRegistered, bool isPending,
            bool hasErrors, bool isOnline)
        {
            // Order settles overlaps, so an unregistered unit under warranty still reports
            // "Warranty".
            if (isInWarranty) return "Warranty";
            if (isOffComms) return "Permanently Offline";
            if (!isRegistered) return "Unregistered";
            if (isPending) return "Pending Install";
            if (!isOnline) return "Offline";
            if (hasErrors) return "Requires Attention";

            return "Healthy";
        }
    }
}
