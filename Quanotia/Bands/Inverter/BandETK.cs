using Quanotia.Contracts;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

//< auto - generated >

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// RS485
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETK : DataBackedBand
    {
        /// <summary>
        /// Create a Band with default values.
        /// </summary>
        public BandETK() : base(BandForge.GetMetadataFor<BandETK>(), false)
        {
        }

        /// <summary>
        /// Decode bytes into Band
        /// </summary>
        public BandETK(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETK>()) { }

        /// <summary>
        /// Decode a string into Band
        /// </summary>
        public BandETK(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETK>()) { }
        /// <summary>
        /// 1..247
        /// </summary>
        public ushort ModbusAddress => GetU16(0);

        /// <summary>
        /// Manufacturer of RS485 or meter
        /// </summary>
        public string Manufacturer => GetBufS(2, 8, StringProcessors.GoodweDecode);

        /// <summary>
        /// 2400..115200
        /// </summary>
        public uint RS485ModbusBaudrate => GetU32(10);
    }
}
