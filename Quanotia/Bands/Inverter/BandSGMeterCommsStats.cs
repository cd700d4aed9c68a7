namespace Quanotia.Bands.Inverter
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandSGMeterCommsStats : DataBackedBand
    {
        public BandSGMeterCommsStats()
            : base(BandForge.GetMetadataFor<BandSGMeterCommsStats>(), false)
        {
        }

        public BandSGMeterCommsStats(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandSGMeterCommsStats>())
        {
        }

        public BandSGMeterCommsStats(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandSGMeterCommsStats>())
        {
        }

        public uint MeterTotalMessageCount => GetU32(0);
        public uint MeterCorruptMessageCount => GetU32(4);
        public uint MeterModbusExceptionCount => GetU32(8);
        public uint MeterExcessBytesCount => GetU32(12);
        public uint MeterNoResponseCount => GetU32(16);
    }
}
