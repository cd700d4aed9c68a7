using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
    using Quanotia.Units;
    using Quanotia.Contracts.Telemetry;
    
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETC: DataBackedBand, IBandETC
    {
        /// <summary>
        /// Respond with a "band", useful as a template for new implementation
        /// </summary>
        public BandETC() : base(BandForge.GetMetadataFor<BandETC>(), false)
        {
            
        }

        /// <summary>
        /// Decode an existing set of data in the form of a byte array
        /// </summary>
        /// <param name="bytes"></param>
        public BandETC(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETC>())
        {
            
        }

        /// <summary>
        /// Decode an existing set of data in the form of a base64 encoded string
        /// </summary>
        /// <param name="encodedBytes"></param>
        public BandETC(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETC>())
        {
            
        }

        public ushort CommunicationsMode => GetU16(0);

        public ushort RSSI => GetU16(2);

        public ushort ManufacturerCode => GetU16(4);

        public MeterConnectStatus MeterConnectStatusL1 => (MeterConnectStatus)GetMaskedU16(6, 3, 0);
        public MeterConnectStatus MeterConnectStatusL2 => (MeterConnectStatus)GetMaskedU16(6, 0x30, 4);
        public MeterConnectStatus MeterConnectStatusL3 => (MeterConnectStatus)GetMaskedU16(6, 0x300, 8);

        public bool MeterStatus => GetBool(GetU16(8), 1, 0, false);

        public Watt MTActivePowerL1Unused => this.GetS16<Watt>(10, Watt.Unit);

        public Watt MTActivePowerL2Unused => this.GetS16<Watt>(12, Watt.Unit);

        public Watt MTActivePowerL3Unused => this.GetS16<Watt>(14, Watt.Unit);

        public Watt MTTotalActivePowerUnused => this.GetS16<Watt>(16, Watt.Unit);

        public VoltAmpsReactive MTTotalReactivePowerUnused => this.GetU16<VoltAmpsReactive>(18, VoltAmpsReactive.Unit);

        public decimal PhaseL1PowerFactor => GetS16(20) * 0.001M;

        public decimal PhaseL2PowerFactor => GetS16(22) * 0.001M;

        public decimal PhaseL3PowerFactor => GetS16(24) * 0.001M;

        public decimal TotalPowerfactor => GetS16(26) * 0.001M;

        public Frequency Frequency => this.GetU16<Frequency>(28, Frequency.Centi);

        public WattHour ETotalSell => this.GetFloat<WattHour>(30, WattHour.Unit);

        public WattHour ETotalBuy => this.GetFloat<WattHour>(34, WattHour.Unit);

        public Watt MTActivePowerL1 => this.GetS32<Watt>(38, Watt.Unit);

        public Watt MTActivePowerL2 => this.GetS32<Watt>(42, Watt.Unit);

        public Watt MTActivePowerL3 => this.GetS32<Watt>(46, Watt.Unit);

        public Watt MTTotalActivePower => this.GetS32<Watt>(50, Watt.Unit);

        public VoltAmpsReactive MTReactivePowerL1 => this.GetS32<VoltAmpsReactive>(54, VoltAmpsReactive.Unit);

        public VoltAmpsReactive MTReactivePowerL2 => this.GetS32<VoltAmpsReactive>(58, VoltAmpsReactive.Unit);

        public VoltAmpsReactive MTReactivePowerL3 => this.GetS32<VoltAmpsReactive>(62, VoltAmpsReactive.Unit);

        public VoltAmpsReactive MTTotalReactivePower => this.GetS32<VoltAmpsReactive>(66, VoltAmpsReactive.Unit);

        public VoltAmps MTApparentPowerL1 => this.GetS32<VoltAmps>(70, VoltAmps.Unit);

        public VoltAmps MTApparentPowerL2 => this.GetS32<VoltAmps>(74, VoltAmps.Unit);

        public VoltAmps MTApparentPowerL3 => this.GetS32<VoltAmps>(78, VoltAmps.Unit);

        public VoltAmps MTTotalApparentPower => this.GetS32<VoltAmps>(82, VoltAmps.Unit);

        public MeterType MeterType => (MeterType)GetU16(86);

        public ushort MeterSoftwareVersion => GetU16(88);
    }
}
