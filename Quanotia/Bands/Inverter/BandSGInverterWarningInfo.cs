namespace Quanotia.Bands.Inverter
{
    /*
         *	Modbus addresses: 0xF04C - 0xF06C
            Read only
         */

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandSGInverterWarningInfo : DataBackedBand
    {
        public BandSGInverterWarningInfo()
            : base(BandForge.GetMetadataFor<BandSGInverterWarningInfo>(), false)
        {
        }

        public BandSGInverterWarningInfo(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandSGInverterWarningInfo>())
        {
        }

        public BandSGInverterWarningInfo(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandSGInverterWarningInfo>())
        {
        }

        public ushort FaultTimeYear => GetU16(0);
        public ushort FaultTimeMonthDay => GetU16(2);
        public ushort FaultTimeHourMinute => GetU16(4);
        public ushort FaultTimeSecond => GetU16(6);

        public Quanotia.Units.Volt FaultPhaseL1Voltage => this.GetU16<Quanotia.Units.Volt>(8, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere FaultPhaseL1Current => this.GetU16<Quanotia.Units.Ampere>(10, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Frequency FaultPhaseL1Frequency => this.GetU16<Quanotia.Units.Frequency>(12, Quanotia.Units.Frequency.Centi);

        public Quanotia.Units.Volt FaultPhaseL2Voltage => this.GetU16<Quanotia.Units.Volt>(14, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere FaultPhaseL2Current => this.GetU16<Quanotia.Units.Ampere>(16, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Volt FaultPhaseL3Voltage => this.GetU16<Quanotia.Units.Volt>(18, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere FaultPhaseL3Current => this.GetU16<Quanotia.Units.Ampere>(20, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Volt FaultPV1Voltage => this.GetU16<Quanotia.Units.Volt>(22, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere FaultPV1Current => this.GetU16<Quanotia.Units.Ampere>(24, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Volt FaultPV2Voltage => this.GetU16<Quanotia.Units.Volt>(26, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere FaultPV2Current => this.GetU16<Quanotia.Units.Ampere>(28, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Volt FaultPV3Voltage => this.GetU16<Quanotia.Units.Volt>(30, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere FaultPV3Current => this.GetU16<Quanotia.Units.Ampere>(32, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Volt FaultPV4Voltage => this.GetU16<Quanotia.Units.Volt>(34, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere FaultPV4Current => this.GetU16<Quanotia.Units.Ampere>(36, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Celsius FaultInnerTemperature => this.GetS16<Quanotia.Units.Celsius>(38, Quanotia.Units.Celsius.Unit);

        public Quanotia.Units.Celsius FaultAmbientTemp => this.GetS16<Quanotia.Units.Celsius>(40, Quanotia.Units.Celsius.Unit);

        public Quanotia.Contracts.Telemetry.SGInverterMode FaultInverterMode => (Quanotia.Contracts.Telemetry.SGInverterMode)GetU16(42);

        public Quanotia.Contracts.Telemetry.SGErrorCode FaultErrorCode => (Quanotia.Contracts.Telemetry.SGErrorCode)GetU32(44);

        public Quanotia.Contracts.Telemetry.SGWarningCode FaultErrorMessage3 => (Quanotia.Contracts.Telemetry.SGWarningCode)GetU16(48);

        public Quanotia.Units.Watt FaultTotalActivePower => this.GetU32<Quanotia.Units.Watt>(50, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.VoltAmpsReactive FaultTotalReactivePower => this.GetU32<Quanotia.Units.VoltAmpsReactive>(54, Quanotia.Units.VoltAmpsReactive.Deci);

        // m * 10^-3 Power Factor * 1000
        public decimal FaultPowerFactor => (decimal)GetS16(58) * 0.001m;

        public Quanotia.Units.Volt FaultBusVoltagePos => this.GetU16<Quanotia.Units.Volt>(60, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Volt FaultBusVoltageNeg => this.GetU16<Quanotia.Units.Volt>(62, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Watt FaultInverterPowerLimit => this.GetU16<Quanotia.Units.Watt>(64, Quanotia.Units.Watt.Hecto);
    }
}
