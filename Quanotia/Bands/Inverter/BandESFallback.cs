using System.CodeDom.Compiler;
using StringProcessors = Quanotia.Bands.StringProcessors;

namespace Quanotia.Bands.Inverter {
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESFallback : DataBackedBand, IPrimaryBand {
        public BandESFallback() : base(BandForge.GetMetadataFor<BandESFallback>(), false) {
        }
        public BandESFallback(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESFallback>()) {
        }
        public BandESFallback(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESFallback>()) {
        }

        public string FirmwareVersionString => GetBufS(0, 5, StringProcessors.GoodweDecode);
        public string ModelName => GetBufS(5, 10, StringProcessors.GoodweDecode);
        public string ManufacturerInfo => GetBufS(15, 16, StringProcessors.GoodweDecode);
        public string SerialNumber => GetBufS(31, 16, StringProcessors.GoodweDecode);
        public string NominalVpv => GetBufS(47, 4, StringProcessors.GoodweDecode);
        public string InternalVersionDSP => GetBufS(51, 12, StringProcessors.GoodweDecode);
        public byte SafteyCountry => GetU8(63);
        public string InternalVersionARM => GetBufS(64, 13, StringProcessors.GoodweDecode);
        public string GetFirmwareVersionString() => FirmwareVersionString;
    }
}
