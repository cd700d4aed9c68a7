using Quanotia.Units;
using Quanotia.Contracts.Telemetry;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
	[GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
	public class BandH2InverterSettingData : DataBackedBand
	{
		public BandH2InverterSettingData()
			: base(BandForge.GetMetadataFor<BandH2InverterSettingData>(), false)
		{
		}
		public BandH2InverterSettingData(byte[] bytes)
			: base(bytes, BandForge.GetMetadataFor<BandH2InverterSettingData>())
		{
		}
		public BandH2InverterSettingData(string encodedBytes)
			: base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterSettingData>())
		{
		}


		public Quanotia.Contracts.Telemetry.InverterWorkMode InverterMode => (Quanotia.Contracts.Telemetry.InverterWorkMode)(byte)GetS16(0);
		public Watt InverterDischargePowerSet => GetS16<Watt>(2, Watt.Unit);
		public Watt InveterChargePowerSet => GetS16<Watt>(4, Watt.Unit);
		public Ampere BatteryDischargeCurrentSet => GetS16<Ampere>(6, Ampere.Deci);
		public Ampere BatteryChargeCurrentSet => GetS16<Ampere>(8, Ampere.Deci);
		public Quanotia.Contracts.Telemetry.H2BatStatus BatStatus => (Quanotia.Contracts.Telemetry.H2BatStatus)GetU16(10);
		public Quanotia.Contracts.Telemetry.BatteryProtocolH2 BatProtocolSet => (Quanotia.Contracts.Telemetry.BatteryProtocolH2)(ushort)GetS16(12);
		public decimal BatMaxSOC => GetS16(14) * 0.01m;
		public decimal BatMinSOC => GetS16(16) * 0.01m;
		public decimal BatDODSet => GetS16(18) * 0.01m;
		public decimal BatReserveSoc => GetS16(20) * 0.01m;
		public Volt BmsChargeVoltageSet => GetS16<Volt>(22, Volt.Deci);
		public Ampere BmsDischargePowerSet => GetS16<Ampere>(24, Ampere.Unit);
		public Ampere BmsChargePowerSet => GetS16<Ampere>(26, Ampere.Unit);
		public short MeterModeSet => GetS16(28);
	}
}
