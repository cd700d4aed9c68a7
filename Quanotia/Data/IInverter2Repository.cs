/*
 * Creates a product record for a serial number under an owner id, asynchronously.
 */
using System.Threading.Tasks;

namespace Quanotia.Data
{
    public interface IInverter2Repository
    {          
        Task CreateProductTrustedAsync(string ownerId, string serialNumber);
    }
}
