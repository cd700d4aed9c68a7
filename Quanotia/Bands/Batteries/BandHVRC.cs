using Quanotia.Units;

namespace Quanotia.Bands.Batteries
{
    /// <summary>
    /// MSM signalling for HighVoltage-connector
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVRC : DataBackedBand
    {
        /// <summary>
        /// Initialises a band to be created or updated
        /// </summary>
        public BandHVRC() : base(BandForge.GetMetadataFor<BandHVRC>(), false) { }

        /// <summary>
        /// Initialises a band from a specified source (which may be updated)
        /// </summary>
        public BandHVRC(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandHVRC>()) { }

        /// <summary>
        /// Initialises a band from an encoded string source (which may be updated)
        /// </summary>
        public BandHVRC(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandHVRC>()) { }
    }

}
