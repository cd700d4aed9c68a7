/*
 * Declares paired get and set members for the most recent FreshBleConnectionNotification.
 */
using Quanotia.Mobile.Installer.Contracts.Ble;

namespace Quanotia.Mobile.Abstractions.Persistence
{
    public interface IBleContext
    {
        public FreshBleConnectionNotification GetLatestConnection();
        public void SetLatestConnection(FreshBleConnectionNotification connection);
    }
}
