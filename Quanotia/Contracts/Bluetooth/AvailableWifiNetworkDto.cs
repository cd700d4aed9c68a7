/*
 * Immutable description of one available Wi-Fi network: the constructor copies each argument into
 * a get-only property, so the values never change after creation.
 */
namespace Quanotia.Contracts.Bluetooth
{
    public class AvailableWifiNetworkDto
    {
        public AvailableWifiNetworkDto(byte networksRemaining, int authenticationType, int encryptionType, byte signalBars, string ssid)
        {
            NetworksRemaining = networksRemaining;
            AuthenticationType = authenticationType;
            EncryptionType = encryptionType;
            // The 0-to-5 range in the property name is not checked here, so any byte value is
            // stored.
            SignalBars0to5 = signalBars;
            Ssid = ssid;
        }
        public byte NetworksRemaining { get; }
        public int AuthenticationType { get; }
        public int EncryptionType { get; }
        public byte SignalBars0to5 { get; }
        public string Ssid { get; }
    }
}
