/*
 * Wi-Fi cipher kinds; None is 0 and Unknown is 1.
 */
namespace Quanotia.Contracts.Network
{
    public enum WifiNetworkEncryptionEnum
    {
        None,
        Unknown,
        Wep,
        Wep40,
        Wep104,
        Tkip,
        Ccmp,
        WpaUseGroup,
        RsnUseGroup,
        Ihv,
    }
}
