/*
 * Wi-Fi authentication kinds; None is 0 and Unknown is 1.
 */
namespace Quanotia.Contracts.Network
{
    public enum WifiNetworkAuthenticationEnum
    {
        None,
        Unknown,
        Open80211,
        SharedKey80211,
        Wpa,
        WpaPsk,
        WpaNone,
        Rsna,
        RsnaPsk,
        Ihv
    }
}
