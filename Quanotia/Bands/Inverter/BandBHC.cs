namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler;
    using System.Linq;
    using Quanotia.Contracts.Telemetry;
    using Quanotia.Units;

    #pragma warning disable CA1062
    #pragma warning disable CA1721

    /// <summary>
    /// Inverter telemetry parameters.
    ///
    /// This band contains information about how to communicate with the physical inverter.
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHC : DataBackedBand, IBandBHC
    {
        public BandBHC()
            : base(BandForge.GetMetadataFor<BandBHC>(), false)
        {
        }

        public BandBHC(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandBHC>())
        {
        }

        public BandBHC(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandBHC>())
        {
        }

        /// <summary>
        /// CommunicationsMode
        /// </summary>
        public ushort CommunicationsMode => GetU16(0);
		
#region BHC805
		/// <summary>
		/// connection signal strength
		/// </summary>
		public ushort RSSI => GetU16(2);
        
        /// <summary>
        /// GprsCtrl: Manufacturer code
        /// </summary>
        public ushort ManufacturerCode => GetU16(4);
			
        /// <summary>
        /// Grid phase specific possible values equal to the corresponding Gridmode[0039]
        /// </summary>
        public MeterConnectStatus MeterConnectStatusL1 => (MeterConnectStatus)(GetMaskedU16(6, 3, 0));

        /// <summary>
        /// Grid phase specific possible values equal to the corresponding Gridmode[0039]
        /// </summary>
        public MeterConnectStatus MeterConnectStatusL2 => (MeterConnectStatus)(GetMaskedU16(6, 48, 4));

        /// <summary>
        /// Grid phase specific possible values equal to the corresponding Gridmode[0039]
        /// </summary>
        public MeterConnectStatus MeterConnectStatusL3 => (MeterConnectStatus)(GetMaskedU16(6, 768, 8));

        /// <summary>
        /// operational status of the meter
        /// </summary>
        public bool MeterStatus => GetBool<int>(GetU16(8), 1, 0, false);

        /// <summary>
        /// active power of L1
        /// </summary>
        public Watt MTActivePowerL1Unused => GetS16<Watt>(10, Watt.Unit);

        /// <summary>
        /// active power of L2
        /// </summary>
        public Watt MTActivePowerL2Unused => GetS16<Watt>(12, Watt.Unit);

        /// <summary>
        /// active power of L3
        /// </summary>
        public Watt MTActivePowerL3Unused => GetS16<Watt>(14, Watt.Unit);

        /// <summary>
        /// total active power
        /// </summary>
        public Watt MTTotalActivePowerUnused => GetS16<Watt>(16, Watt.Unit);

        /// <summary>
        /// total reactive power
        /// </summary>
        public VoltAmpsReactive MTTotalReactivePowerUnused => GetU16<VoltAmpsReactive>(18, VoltAmpsReactive.Unit);

        /// <summary>
        /// power factor of L1
        /// </summary>
        public decimal PhaseL1PowerFactor => 0.001M * GetS16(20);

        /// <summary>
        /// power factor of L2
        /// </summary>
        public decimal PhaseL2PowerFactor => 0.001M * GetS16(22);

        /// <summary>
        /// power factor of L3
        /// </summary>
        public decimal PhaseL3PowerFactor => 0.001M * GetS16(24);

        /// <summary>
        /// total power factor
        /// </summary>
        public decimal TotalPowerfactor => 0.001M * GetS16(26);

        /// <summary>
        /// measured grid frequency
        /// </summary>
        public Frequency Frequency => GetU16<Frequency>(28, Frequency.Centi);

        /// <summary>
        /// total power fed into grid
        /// </summary>
        public WattHour ETotalSell => GetFloat<WattHour>(30, WattHour.Unit);

        /// <summary>
        /// total power from grid
        /// </summary>
        public WattHour ETotalBuy => GetFloat<WattHour>(34, WattHour.Unit);

        public Watt MTActivePowerL1 => GetS32<Watt>(38, Watt.Unit);

        public Watt MTActivePowerL2 => GetS32<Watt>(42, Watt.Unit);

        public Watt MTActivePowerL3 => GetS32<Watt>(46, Watt.Unit);

        public Watt MTTotalActivePower => GetS32<Watt>(50, Watt.Unit);

        public VoltAmpsReactive MTReactivePowerL1 => GetS32<VoltAmpsReactive>(54, VoltAmpsReactive.Unit);

        public VoltAmpsReactive MTReactivePowerL2 => GetS32<VoltAmpsReactive>(58, VoltAmpsReactive.Unit);

        public VoltAmpsReactive MTReactivePowerL3 => GetS32<VoltAmpsReactive>(62, VoltAmpsReactive.Unit);

        public VoltAmpsReactive MTTotalReactivePower => GetS32<VoltAmpsReactive>(66, VoltAmpsReactive.Unit);

        public VoltAmps MTApparentPowerL1 => GetS32<VoltAmps>(70, VoltAmps.Unit);

        public VoltAmps MTApparentPowerL2 => GetS32<VoltAmps>(74, VoltAmps.Unit);

        public VoltAmps MTApparentPowerL3 => GetS32<VoltAmps>(78, VoltAmps.Unit);

        public VoltAmps MTTotalApparentPower => GetS32<VoltAmps>(82, VoltAmps.Unit);

        /// <summary>
        /// meter type
        /// </summary>
        public MeterType MeterType => (MeterType)GetU16(86);

        /// <summary>
        /// meter software version
        /// </summary>
        public ushort MeterSoftwareVersion => GetU16(88);
#endregion // BHC805

        }
}
