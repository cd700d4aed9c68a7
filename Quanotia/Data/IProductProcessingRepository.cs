/*
 * Reads and writes per-product processing configuration, either for one serial number or as a
 * dictionary for a list of device ids, plus a nullable precision-meter flag.
 */
using Quanotia.Data.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Quanotia.Data
{
    public interface IProductProcessingRepository
    {
        Task<ProductProcessingConfiguration> GetProductProcessingConfigurationAsync(string serialNumber);

        Task<Dictionary<string, ProductProcessingConfiguration>> GetProductProcessingConfigurationAsync(List<string> deviceIds);

        Task SetHasPrecisionMeter(string serialNumber, bool? state);

        Task AddNewProductConfiguration(ProductProcessingConfiguration config);
    }
}
