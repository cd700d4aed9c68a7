using Quanotia.Units;
using Quanotia.Contracts.Telemetry;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
	[GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
	public class BandH2InverterSettings9W : DataBackedBand
	{
		public BandH2InverterSettings9W()
			: base(BandForge.GetMetadataFor<BandH2InverterSettings9W>(), false)
		{
		}
		public BandH2InverterSettings9W(byte[] bytes)
			: base(bytes, BandForge.GetMetadataFor<BandH2InverterSettings9W>())
		{
		}
		public BandH2InverterSettings9W(string encodedBytes)
			: base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterSettings9W>())
		{
		}

		public ushort SetMeterSelfCheckEnable => GetU16(0);
		public ushort MeterSelfCheckResult => GetU16(2);
		public ushort InvCTResult => GetU16(4);
		public ushort MetCTResult => GetU16(6);
		public ushort MetOnlineResult => GetU16(8);
		public ushort MetPhaseResult => GetU16(10);
		public ushort MetPhaseCorrect => GetU16(12);
		public ushort MetPhaseStatus => GetU16(14);
	}
}
