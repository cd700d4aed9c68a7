namespace Quanotia.Bands.Inverter
{
	// "H2InverterBat2Data", Byte Count: 0x16, Protocol: "HX", Format: "Default", Description: "Inverter BAT2 Data"
	// Time/Count   0 .. 0.0
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
	public class BandH2InverterBat2Data : DataBackedBand
	{
		public BandH2InverterBat2Data() : base(BandForge.GetMetadataFor<BandH2InverterBat2Data>())
		{
		}
		public BandH2InverterBat2Data(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandH2InverterBat2Data>())
		{
		}
		public BandH2InverterBat2Data(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterBat2Data>())
		{
		}
		// Bat2Protocol BatteryP2Protocol (BINARY): N1=2, I1=0, Factor=1, Mapper=BatteryP2ProtocolMapper, Bitmask=65535, Flags=NA
		public ushort Bat2Protocol {get => this.GetU16(0);}
		// Bat2Power BatteryP2Power (INTEGER): N1=4, I1=2, Factor=1, Unit=DeciWatt, Flags=Generated|ReadOnly
		public Quanotia.Units.Watt Bat2Power {get => this.GetS32<Quanotia.Units.Watt>(2, Quanotia.Units.Watt.Unit);}
		// Bat2Voltage BatteryP2Voltage (INTEGER): N1=2, I1=6, Factor=0.1, Unit=Volt, Flags=Generated|ReadOnly|HighResolution
		public Quanotia.Units.Volt Bat2Voltage {get => this.GetU16<Quanotia.Units.Volt>(6, Quanotia.Units.Volt.Deci);}
		// Bat2Current BatteryP2Current (INTEGER): N1=2, I1=8, Factor=0.01, Unit=Milliampere, Flags=Generated|ReadOnly|HighResolution
		public Quanotia.Units.Ampere Bat2Current {get => this.GetS16<Quanotia.Units.Ampere>(8, Quanotia.Units.Ampere.Centi);}
		// Bat2SOC BatteryP2SOC (PERCENTAGE): N1=2, I1=10, Factor=0.1, Unit=NA, Flags=Generated|ReadOnly
		public decimal Bat2SOC {get => (decimal)GetU16(10) * 0.1M;}
		// Bat2Temperature BatteryP2Temperature (INTEGER): N1=2, I1=12, Factor=0.1, Unit=Celsius, Flags=Generated|ReadOnly
		public Quanotia.Units.Celsius Bat2Temperature {get => this.GetS16<Quanotia.Units.Celsius>(12, Quanotia.Units.Celsius.Deci);}
	}
}
