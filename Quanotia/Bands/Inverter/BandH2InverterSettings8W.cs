using Quanotia.Units;
using Quanotia.Contracts.Telemetry;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
	[GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
	public class BandH2InverterSettings8W : DataBackedBand
	{
		public BandH2InverterSettings8W()
			: base(BandForge.GetMetadataFor<BandH2InverterSettings8W>(), false)
		{
		}
		public BandH2InverterSettings8W(byte[] bytes)
			: base(bytes, BandForge.GetMetadataFor<BandH2InverterSettings8W>())
		{
		}
		public BandH2InverterSettings8W(string encodedBytes)
			: base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterSettings8W>())
		{
		}

		public ushort InverterSafetyCode => GetU16(0);
	}
}
