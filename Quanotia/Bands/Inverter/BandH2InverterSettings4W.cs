using Quanotia.Units;
using Quanotia.Contracts.Telemetry;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
	[GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
	public class BandH2InverterSettings4W : DataBackedBand
	{
		public BandH2InverterSettings4W()
			: base(BandForge.GetMetadataFor<BandH2InverterSettings4W>(), false)
		{
		}
		public BandH2InverterSettings4W(byte[] bytes)
			: base(bytes, BandForge.GetMetadataFor<BandH2InverterSettings4W>())
		{
		}
		public BandH2InverterSettings4W(string encodedBytes)
			: base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterSettings4W>())
		{
		}

		public string SN_ATE => GetBufS(0, 2, StringProcessors.EmsProDecode);
		public ushort CleanHistoryRecord => GetU16(42);
		public ushort Update => GetU16(50);
		public ushort InvertReset => GetU16(52);
		public ushort CleanPower => GetU16(54);
		public ushort Cleandata => GetU16(56);
	}
}
