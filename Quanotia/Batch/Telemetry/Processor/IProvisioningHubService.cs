/*
 * Asynchronous contract that updates a device's serial number tag, looked up by device id.
 */
using System.Threading.Tasks;

namespace Quanotia.Batch.Telemetry.Processor
{
    public interface IProvisioningHubService
    {
        Task UpdateSerialNumberTagAsync(string deviceId, string serialNumber);
    }
}
