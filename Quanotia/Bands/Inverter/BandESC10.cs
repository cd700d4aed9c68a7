using System.CodeDom.Compiler;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

// ReSharper disable All

namespace Quanotia.Bands.Inverter
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESC10
        : DataBackedBand
    {
        public BandESC10() : base(BandForge.GetMetadataFor<BandESC10>(), false)
        {
        }

        public BandESC10(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESC10>())
        {
        }

        public BandESC10(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESC10>())
        {
        }

        public ushort HVBatString => GetU16(0);
        public ushort OfflineMPPTScanEnable => GetU16(2);
        public ushort PVExtendenable => GetU16(4);
        public ushort PERelayCheckEn => GetU16(6);
        public ushort BatteryModePVCharge => GetU16(8);
    }
}
