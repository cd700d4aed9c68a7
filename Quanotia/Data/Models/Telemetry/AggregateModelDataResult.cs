/*
 * Returns two aggregate lists together, one for batteries and one general. Both are stored by
 * reference as given; the properties are get-only, but the lists can still be changed.
 */
using System.Collections.Generic;

namespace Quanotia.Data.Models.Telemetry
{
    public class AggregateModelDataResult
    {
        public AggregateModelDataResult(List<ProductBatteryAggregateModel> productBatteryAggregateModels, List<ProductAggregateModel> productAggregateModels)
        {
            ProductBatteryAggregateModels = productBatteryAggregateModels;
            ProductAggregateModels = productAggregateModels;
        }

        public List<ProductBatteryAggregateModel> ProductBatteryAggregateModels { get; }

        public List<ProductAggregateModel> ProductAggregateModels { get; }
    }
}
