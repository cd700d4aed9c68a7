namespace Quanotia.Data.Models
{
    /// <summary>
    /// The site and address ids of a product's installation. Passed through IProductDbRepository, which the library's caller implements.
    /// </summary>
    public class SiteAddressDto
    {
    }
}
