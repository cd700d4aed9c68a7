using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler;
    [GeneratedCode("Quanotia.Tools.BandGenerator","1.0.0.0")]
    public class BandBHGridSafetyB : DataBackedBand
    {
        public BandBHGridSafetyB() : base(BandForge.GetMetadataFor<BandBHGridSafetyB>(), false)
        { }

        public BandBHGridSafetyB(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHGridSafetyB>()) { }

        public BandBHGridSafetyB(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHGridSafetyB>()) { }

        public Frequency PowerFreqFStopChg => GetU16(0, Frequency.Centi); /* 0.01Hz */
        
        public Frequency PowerFreqFStopTransition => GetU16(2, Frequency.Centi); /* 0.01Hz */

        public bool PowerAndFrequencyCurveEnabled2 => GetBool<int>(GetU16(4), 1, 0, true);

    }
}
