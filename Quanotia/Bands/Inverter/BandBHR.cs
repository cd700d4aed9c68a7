namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler;
    [GeneratedCode("Quanotia.Tools.BandGenerator","1.0.0.0")]
    public class BandBHR : DataBackedBand
    {
        public BandBHR() : base(BandForge.GetMetadataFor<BandBHR>(), false)
        { }

        public BandBHR(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHR>()) { }

        public BandBHR(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHR>()) { }

        /// <summary>
        /// This is a read-only secondary control, Primary is 35197 (signed / two's complement).
        /// </summary>
        public bool HardwareFeedPowerDisable => GetBool<int>(GetU16(0), 1, 0, false);
    }
}
