/*
 * Shared string keys for persisted values: cached system configuration and intent, last
 * notification, connected device, and active API credentials and identity.
 */
namespace Quanotia.Mobile.Installer.App.Infrastructure.Persistence
{
    public static class SharedPersistenceKeys
    {
        public const string GetSystemIntentKey = "GetSystemConfiguration/IntentCache";

        public const string GetSystemConfigurationKey = "GetSystemConfiguration/ConfigurationCache";

        /// <summary>
        /// nameof yields the constant's own name as the key.
        /// </summary>
        public const string LastNotificationKey = nameof(LastNotificationKey);

        public const string ConnectedDeviceKey = nameof(ConnectedDeviceKey);

        public const string CredentialsKey = "InstallerApiClient/ActiveCredentials";
        public const string IdentityKey = "InstallerApiClient/ActiveIdentity";
    }
}
