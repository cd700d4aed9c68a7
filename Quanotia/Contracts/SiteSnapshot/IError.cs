/*
 * An error reported as a numeric code with a text description.
 */
namespace Quanotia.Contracts.SiteSnapshot
{
    public interface IError
    {
        int Code { get; }

        string Description { get; }
    }
}
