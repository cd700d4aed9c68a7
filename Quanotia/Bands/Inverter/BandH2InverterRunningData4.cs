using Quanotia.Units;
using Quanotia.Contracts.Telemetry;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
	[GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
	public class BandH2InverterRunningData4 : DataBackedBand
	{
		public BandH2InverterRunningData4()
			: base(BandForge.GetMetadataFor<BandH2InverterRunningData4>(), false)
		{
		}
		public BandH2InverterRunningData4(byte[] bytes)
			: base(bytes, BandForge.GetMetadataFor<BandH2InverterRunningData4>())
		{
		}
		public BandH2InverterRunningData4(string encodedBytes)
			: base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterRunningData4>())
		{
		}

		public Watt SysTotalLoadPower => GetS16<Watt>(0, Watt.Unit);
		public Watt CTGridActivePower => GetS16<Watt>(2, Watt.Unit);
		public VoltAmps CTGridApparentPower => GetS16<VoltAmps>(4, VoltAmps.Unit);
		public Watt CTPVActivePower => GetS16<Watt>(6, Watt.Unit);
		public VoltAmps CTPVApparentPower => GetS16<VoltAmps>(8, VoltAmps.Unit);
		public Watt TotalPVPower => GetS16<Watt>(10, Watt.Unit);
		public Watt TotalBatteryPower => GetS16<Watt>(12, Watt.Unit);
		public Watt TotalGridActivePower => GetS16<Watt>(14, Watt.Unit);
		public VoltAmps TotalGridApparentPower => GetS16<VoltAmps>(16, VoltAmps.Unit);
		public Watt TotalInvActivePower => GetS16<Watt>(18, Watt.Unit);
		public VoltAmps TotalInvApparentPower => GetS16<VoltAmps>(20, VoltAmps.Unit);
		public Watt BackupTotalLoadActivePower => GetU16<Watt>(22, Watt.Unit);
		public VoltAmps BackupTotalLoadApparentPower => GetU16<VoltAmps>(24, VoltAmps.Unit);
		public Watt SysGridActivePower => GetS16<Watt>(26, Watt.Unit);
		public decimal IntelligentLoadPowerL1 => GetU16(32) * 0.01m;
		public decimal IntelligentLoadPowerL2 => GetU16(34) * 0.01m;
		public decimal IntelligentLoadPowerL3 => GetU16(36) * 0.01m;
		public Watt SysTotalLoadPowerH => GetS16<Watt>(38, Watt.Unit);
		public Watt TotalPVPowerH => GetS16<Watt>(40, Watt.Unit);
		public Watt TotalBatteryPowerH => GetS16<Watt>(42, Watt.Unit);
		public Watt SysGridActivePowerH => GetS16<Watt>(44, Watt.Unit);
	}
}
