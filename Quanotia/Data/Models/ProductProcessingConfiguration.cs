/*
 * Holds per-product processing options that can be set only through its constructors, and turns
 * them into BatchReferenceData. The two-argument constructor chains to the full one with the three
 * optional settings null. The parameterless one leaves every property at its default.
 */
namespace Quanotia.Data.Models
{
    public class ProductProcessingConfiguration
    {
        /// <summary>
        /// Leaves SerialNumber null, FlipBuySellValues false and the nullable settings null; the
        /// get-only properties cannot be assigned outside a constructor.
        /// </summary>
        public ProductProcessingConfiguration() { }

        public ProductProcessingConfiguration(string serialNumber, bool flipBuySellValues) : this(serialNumber, flipBuySellValues, null, null, null)
        {
        }

        public ProductProcessingConfiguration(string serialNumber, bool flipBuySellValues,
            bool? hasHighPrecisionMeter = null,
            int? gridReferenceCt = null,
            bool? saveDeviceTelemetry = null)
        {
            SerialNumber = serialNumber;
            FlipBuySellValues = flipBuySellValues;
            HasHighPrecisionMeter = hasHighPrecisionMeter;
            GridReferenceCt = gridReferenceCt;
            SaveDeviceTelemetry = saveDeviceTelemetry;
        }

        public string SerialNumber { get; }

        public bool FlipBuySellValues { get; }
        public bool? HasHighPrecisionMeter { get; }
        public int? GridReferenceCt { get; }
        public bool? SaveDeviceTelemetry { get; }

        /// <summary>
        /// The last value is passed by name, so it binds to the saveDeviceTelemetry parameter
        /// whatever that parameter's position is.
        /// </summary>
        public BatchReferenceData ToBatchReferenceData()
        {
            return new BatchReferenceData(SerialNumber, FlipBuySellValues, HasHighPrecisionMeter, GridReferenceCt,
                saveDeviceTelemetry: SaveDeviceTelemetry);
        }
    }
}
