namespace Quanotia.Bands.Inverter
{
    using System;
    using System.CodeDom.Compiler;
    [GeneratedCode("Quanotia.Tools.BandGenerator","1.0.0.0")]
    public class BandBHS : DataBackedBand
    {
        public BandBHS() : base(BandForge.GetMetadataFor<BandBHS>(), false)
        { }

        public BandBHS(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHS>()) { }

        public BandBHS(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHS>()) { }

        /// <summary>
        /// Modbus Version = 1.4 Internet meter protocol without reverent current protection time .
        /// </summary>
        public ushort OldMeterProtocol => GetU16(0);
    }
}
