using System.CodeDom.Compiler;
using StringProcessors = Quanotia.Bands.StringProcessors;

namespace Quanotia.Bands.Inverter {
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESD : DataBackedBand {
        public BandESD() : base(BandForge.GetMetadataFor<BandESD>(), false) {
        }
        public BandESD(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESD>()) {
        }
        public BandESD(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESD>()) {
        }

        public ushort StartTime1 => GetU16(0);
        public ushort EndTime1 => GetU16(2);
        public decimal BatPower0to1_1 => GetS16(4) * 0.01m; // Apply fraction 0.01
        public ushort WorkWeek1 => GetU16(6);
        public ushort StartTime2 => GetU16(8);
        public ushort EndTime2 => GetU16(10);
        public decimal BatPower0to1_2 => GetS16(12) * 0.01m; // Apply fraction 0.01
        public ushort WorkWeek2 => GetU16(14);
        public ushort StartTime3 => GetU16(16);
        public ushort EndTime3 => GetU16(18);
        public decimal BatPower0to1_3 => GetS16(20) * 0.01m; // Apply fraction 0.01
        public ushort WorkWeek3 => GetU16(22);
        public ushort StartTime4 => GetU16(24);
        public ushort EndTime4 => GetU16(26);
        public decimal BatPower0to1_4 => GetS16(28) * 0.01m; // Apply fraction 0.01
        public ushort WorkWeek4 => GetU16(30);
    }
}
