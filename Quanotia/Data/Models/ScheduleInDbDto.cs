namespace Quanotia.Data.Models
{
    /// <summary>
    /// A schedule as stored for a product. Passed through IProductDbRepository, which the library's caller implements.
    /// </summary>
    public class ScheduleInDbDto
    {
    }
}
