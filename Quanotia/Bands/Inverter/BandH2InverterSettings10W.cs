using Quanotia.Units;
using Quanotia.Contracts.Telemetry;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
	[GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
	public class BandH2InverterSettings10W : DataBackedBand
	{
		public BandH2InverterSettings10W()
			: base(BandForge.GetMetadataFor<BandH2InverterSettings10W>(), false)
		{
		}
		public BandH2InverterSettings10W(byte[] bytes)
			: base(bytes, BandForge.GetMetadataFor<BandH2InverterSettings10W>())
		{
		}
		public BandH2InverterSettings10W(string encodedBytes)
			: base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterSettings10W>())
		{
		}

		public ushort AMeterCTSet => GetU16(0);
	}
}
