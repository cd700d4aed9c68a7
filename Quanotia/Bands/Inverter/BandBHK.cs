using Quanotia.Contracts;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Bands.Inverter
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHK : DataBackedBand
    {
        public BandBHK() : base(BandForge.GetMetadataFor<BandBHK>(), false)
        {

        }

        public BandBHK(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHK>())
        {
        }

        public BandBHK(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHK>())
        {
        }

        public ushort ModbusAddress => GetU16(0x00);

        public string Manufacturer => GetBufS(0x02, 8, StringProcessors.GoodweDecode);

        public uint RS485ModbusBaudrate => GetU32(0x0a);
    }
}
