namespace Quanotia.Contracts.Network
{
    /// <summary>
    /// Data containing nearby wifi network details.
    /// </summary>
    public class WifiNetworkDto
    {
        /// <summary>
        /// Creates a new instance of <see cref="WifiNetworkDto"/>.
        /// </summary>
        /// <param name="ssid">Network name</param>
        /// <param name="encryptionType">Network encryption type</param>
        /// <param name="authenticationType">Network authentication type</param>
        /// <param name="signalBars">Network signal bars</param>
        /// <param name="networkRssiInDecibelMilliwatts">Network received signal strength indicator (RSSI) in decibel-milliwatts (dBm)</param>
        public WifiNetworkDto(string ssid, int encryptionType, int authenticationType, byte signalBars, double networkRssiInDecibelMilliwatts)
        {
            // Values are stored as given with no range checks; encryption and authentication types
            // are raw integer codes.
            this.Ssid = ssid;
            this.EncryptionType = encryptionType;
            this.AuthenticationType = authenticationType;
            // SignalBars is a byte, so negative or above-255 bar counts cannot be represented.
            this.SignalBars = signalBars;
            // RSSI in dBm is normally negative, hence a signed double rather than a byte.
            this.NetworkRssiInDecibelMilliwatts = networkRssiInDecibelMilliwatts;
        }

        /// <summary>
        /// Network name
        /// </summary>
        public string Ssid { get; }
        /// <summary>
        /// Network encryption type
        /// </summary>
        public int EncryptionType { get; }
        /// <summary>
        /// Network authentication type
        /// </summary>
        public int AuthenticationType { get; }
        /// <summary>
        /// Network signal bars
        /// </summary>
        public byte SignalBars { get; }
        /// <summary>
        /// Network received signal strength indicator (RSSI) in decibel-milliwatts (dBm)
        /// </summary>
        public double NetworkRssiInDecibelMilliwatts { get; }
    }
}
