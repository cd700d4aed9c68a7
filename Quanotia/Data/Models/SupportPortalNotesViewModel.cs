namespace Quanotia.Data.Models
{
    /// <summary>
    /// Support notes kept for a product. Passed through IProductDbRepository, which the library's caller implements.
    /// </summary>
    public class SupportPortalNotesViewModel
    {
    }
}
