/*
 * Asynchronously resolves a time-zone string from latitude and longitude passed as strings.
 */
using System.Threading.Tasks;

namespace Quanotia.Utils
{
    public interface ITimeZoneApi
    {
        Task<string> GetTimeZoneAsync(string lat, string lon);
    }
}
