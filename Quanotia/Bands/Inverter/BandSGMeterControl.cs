namespace Quanotia.Bands.Inverter
{
    /*
     *	Modbus addresses: 0xF040 - 0xF04B
        Read / Write
     */

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandSGMeterControl : DataBackedBand
    {
        public BandSGMeterControl()
            : base(BandForge.GetMetadataFor<BandSGMeterControl>(), false)
        {
        }

        public BandSGMeterControl(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandSGMeterControl>())
        {
        }

        public BandSGMeterControl(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandSGMeterControl>())
        {
        }

        public Quanotia.Units.Ampere CT1ReferenceCurrent => this.GetU16<Quanotia.Units.Ampere>(0, Quanotia.Units.Ampere.Centi);

        public ushort ResetMaxMinValues
        {
            get => GetU16(6);
        }
    }
}
