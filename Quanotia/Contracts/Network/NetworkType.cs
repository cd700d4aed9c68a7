/*
 * Connection medium in a ushort, from Unspecified=0 to Eth=4.
 */
namespace Quanotia.Contracts.Network
{
    public enum NetworkType : ushort
    {
        ConnectionTypeUnspecified,

        ConnectionTypeNone,

        ConnectionTypeWifi,

        ConnectionType4G,

        ConnectionTypeEth
    }
}
