/*
 * Network reachability states, with Unknown as the zero default.
 */
namespace Quanotia.Contracts.Network
{
    public enum NetworkStatusEnum
    {
        Unknown,
        None,
        LocalAccess,
        ConstrainedInternetAccess,
        InternetAccess,
        Connected,
        NoInternet,
        ConfiguredMode,
        ValidateFailed
    }
}
