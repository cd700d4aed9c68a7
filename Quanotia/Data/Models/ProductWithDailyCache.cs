/*
 * Bundles a product's serial number, device description, installation specification and daily
 * cache entries. The full constructor assigns them as given.
 */
using System.Collections.Generic;
using Quanotia.Contracts.Product;
using Quanotia.Dashboard;

namespace Quanotia.Data.Models
{
    public class ProductWithDailyCache
    {
        /// <summary>
        /// Leaves every property null; all of them can be set afterwards.
        /// </summary>
        public ProductWithDailyCache(){ }
        public ProductWithDailyCache(string serialNumber, BaseAboutDevice baseAboutDevice, InstallationSpecification installationSpecification, List<ProductDailyCacheModel> dailyCaches)
        {
            SerialNumber = serialNumber;
            BaseAboutDevice = baseAboutDevice;
            InstallationSpecification = installationSpecification;
            // Stores the list reference, not a copy, so later changes the caller makes to that
            // list also show here.
            DailyCaches = dailyCaches;
        }

        public string SerialNumber { get; set; }

        public BaseAboutDevice BaseAboutDevice { get; set; }

        public InstallationSpecification InstallationSpecification { get; set; }

        public List<ProductDailyCacheModel> DailyCaches { get; set; }
    }
}
