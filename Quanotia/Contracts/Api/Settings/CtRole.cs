/*
 * Enumerates Ct roles with fixed, non-consecutive codes; None is zero, the default.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public enum CtRole
    {
        None = 0,
        Grid = 105,
        ThirdParty = 115,
        ThirdPartyOpposite = 125
    }
}
