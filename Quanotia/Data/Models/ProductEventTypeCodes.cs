/*
 * Explicit values keep the stored codes 0 to 2 stable if members are reordered.
 */
namespace Quanotia.Data.Models
{
    public enum ProductEventTypeCodes
    {
        TransferOwnership=0,
        AddedToSite = 1,
        MovedFromSite = 2
    }
}
