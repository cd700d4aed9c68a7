using Quanotia.Mobile.Abstractions.Persistence;
using Quanotia.Mobile.Installer.Contracts.Ble;

namespace Quanotia.Mobile.Installer.App.Infrastructure.Persistence
{
    /// <summary>
    /// Keeps the latest BLE connection in memory for the app's lifetime.
    /// </summary>
    public class BleContext : IBleContext
    {
        private FreshBleConnectionNotification latestConnection;

        public FreshBleConnectionNotification GetLatestConnection() => latestConnection;

        public void SetLatestConnection(FreshBleConnectionNotification connection) => latestConnection = connection;
    }
}
