/*
 * Pairs a battery aggregate list with a product aggregate list so both can be passed as one value.
 * The constructor stores both list references as given, without null checks.
 */
using Quanotia.Data.Models;
using System.Collections.Generic;
using NodaTime;

namespace Quanotia.Data.Models
{
    public class BatchAggregateDataModel
    {
        public BatchAggregateDataModel(
            List<ProductBatteryAggregateModel> batteryAggregate,
            List<ProductAggregateModel> productAggregate)
        {
            BatteryAggregate = batteryAggregate;
            ProductAggregate = productAggregate;
        }

        public List<ProductBatteryAggregateModel> BatteryAggregate { get; }
        public List<ProductAggregateModel> ProductAggregate { get; }
    }
}
