/*
 * Records how many products a user can access and the serial number of the first one.
 */
namespace Quanotia.Data.Models
{
    public class ProductAccessOverview
    {
        public int NumberOfProductsUserHasAccessTo { get; set; }
        public string SerialNumberOfFirstProduct { get; set; }
    }
}
