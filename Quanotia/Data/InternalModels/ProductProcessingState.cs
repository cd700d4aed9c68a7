/*
 * Records when a product, identified by serial number, was last processed, in UTC.
 */
using System;

namespace Quanotia.Data.InternalModels
{
    public class ProductProcessingState
    {
        public string SerialNumber { get; set; }
        public DateTime LastProcessDateUtc { get; set; }
    }
}
