namespace Quanotia.Bands.Inverter {
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandGridSafetyB : DataBackedBand {
        public BandGridSafetyB() : base(BandForge.GetMetadataFor<BandGridSafetyB>(), false) {}
        public BandGridSafetyB(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandGridSafetyB>()) {}
        public BandGridSafetyB(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandGridSafetyB>()) {}

        public Quanotia.Units.Frequency PfreqUnderFreqChgStop_fStopChg { get { var value = GetU16<Quanotia.Units.Frequency>(0, Quanotia.Units.Frequency.Centi); return value;  } }
        public Quanotia.Units.Frequency PFreqOverFreqDischStop_fTransition { get { var value = GetU16<Quanotia.Units.Frequency>(2, Quanotia.Units.Frequency.Centi); return value;  } }

        // Indicating whether the PF(freq) curve is enabled or not
        public bool PFreqCurveEnabled2 { get { var value = GetBool<int>(GetU16(4), 1, 0, true); return value;  } }
    }
}
