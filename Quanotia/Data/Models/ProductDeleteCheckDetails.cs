/*
 * Pairs a product serial number with the time its last system status was received.
 */
using System;

namespace Quanotia.Data.Models
{
    public class ProductDeleteCheckDetails
    {
        public string SerialNumber { get; set; }
        public DateTime LastSystemStatusReceived { get; set; }
    }
}
