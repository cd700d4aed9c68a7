/*
 * Product availability states, with Online as the zero default.
 */
namespace Quanotia.Contracts.Product
{
    public enum ProductStatus
    {
        Online,
        Offline,
        Pending_Installation,
        Off_Communications,
        Not_Registered
    }
}
