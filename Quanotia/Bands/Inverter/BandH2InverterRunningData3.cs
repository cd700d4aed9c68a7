using Quanotia.Units;
using Quanotia.Contracts.Telemetry;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
	[GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
	public class BandH2InverterRunningData3 : DataBackedBand
	{
		public BandH2InverterRunningData3()
			: base(BandForge.GetMetadataFor<BandH2InverterRunningData3>(), false)
		{
		}
		public BandH2InverterRunningData3(byte[] bytes)
			: base(bytes, BandForge.GetMetadataFor<BandH2InverterRunningData3>())
		{
		}
		public BandH2InverterRunningData3(string encodedBytes)
			: base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterRunningData3>())
		{
		}

		public Volt BackupVoltageL1 => GetU16<Volt>(0, Volt.Deci);
		public Ampere BackupCurrentL1 => GetU16<Ampere>(2, Ampere.Centi);
		public Frequency BackupFrequencyL1 => GetU16<Frequency>(4, Frequency.Centi);
		public Volt BackupVoltageDCComponentL1 => GetS16<Volt>(6, Volt.Milli);
		public Watt BackupActivePowerL1 => GetU16<Watt>(8, Watt.Unit);
		public VoltAmps BackupApparentPowerL1 => GetU16<VoltAmps>(10, VoltAmps.Unit);
		public Volt BackupVoltageL2 => GetU16<Volt>(12, Volt.Deci);
		public Ampere BackupCurrentL2 => GetU16<Ampere>(14, Ampere.Centi);
		public Frequency BackupFrequencyL2 => GetU16<Frequency>(16, Frequency.Centi);
		public Volt BackupVoltageDCComponentL2 => GetS16<Volt>(18, Volt.Milli);
		public Watt BackupActivePowerL2 => GetU16<Watt>(20, Watt.Unit);
		public VoltAmps BackupApparentPowerL2 => GetU16<VoltAmps>(22, VoltAmps.Unit);
		public Volt BackupVoltageL3 => GetU16<Volt>(24, Volt.Deci);
		public Ampere BackupCurrentL3 => GetU16<Ampere>(26, Ampere.Centi);
		public Frequency BackupFrequencyL3 => GetU16<Frequency>(28, Frequency.Centi);
		public Volt BackupVoltageDCComponentL3 => GetS16<Volt>(30, Volt.Milli);
		public Watt BackupActivePowerL3 => GetU16<Watt>(32, Watt.Unit);
		public VoltAmps BackupApparentPowerL3 => GetU16<VoltAmps>(34, VoltAmps.Unit);
		public Volt BusVoltageMaster => GetU16<Volt>(36, Volt.Deci);
		public Volt BusVoltageSlave => GetU16<Volt>(38, Volt.Deci);
		public Volt BatVoltage => GetU16<Volt>(40, Volt.Deci);
		public Ampere BatCurrent => GetS16<Ampere>(42, Ampere.Centi);
		public Watt BatPower => GetS16<Watt>(48, Watt.Unit);
		public Celsius BatTemperature => GetS16<Celsius>(50, Celsius.Deci);
		public decimal BatSOC => GetU16(52) * 0.0001m;
	}
}
