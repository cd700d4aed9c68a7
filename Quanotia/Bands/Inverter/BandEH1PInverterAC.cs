namespace Quanotia.Bands.Inverter {
    using System;
    using System.Linq;
    using NodaTime;
    using Quanotia.Extensions;
    using Quanotia.Units;
    using Quanotia.Units.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PInverterAC:DataBackedBand {
        /// <summary>
        /// Constructor to create a band from an existing metadata.
        /// This constructor should not be called from a BandExtender.
        /// </summary>
        public BandEH1PInverterAC():base(Bands.BandForge.GetMetadataFor<BandEH1PInverterAC>(),false) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its binary representation.
        /// </summary>
        /// <param name="bytes">Bytes to materialise the band</param>
        public BandEH1PInverterAC(Byte[] bytes):
                base(bytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterAC>()) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its encoded form.
        /// </summary>
        /// <param name="encodedBytes">Encoded base64 string to materialise the band</param>
        public BandEH1PInverterAC(string encodedBytes):
                base(encodedBytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterAC>()) {
        }

        public System.UInt16 AlarmInfo {
            get {
                return GetU16(0);
            }
        }
        public Quanotia.Units.Volt DCBusVoltage {
            get {
                return GetU16<Quanotia.Units.Volt>(2,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Volt DCBusHalfVoltage {
            get {
                return GetU16<Quanotia.Units.Volt>(4,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Volt InverterVGridL1 {
            get {
                return GetU16<Quanotia.Units.Volt>(6,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Volt InverterVGridL2 {
            get {
                return GetU16<Quanotia.Units.Volt>(8,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Volt InverterVGridL3 {
            get {
                return GetU16<Quanotia.Units.Volt>(10,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Ampere InverterIGridL1 {
            get {
                return GetU16<Quanotia.Units.Ampere>(12,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Ampere InverterIGridL2 {
            get {
                return GetU16<Quanotia.Units.Ampere>(14,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Ampere InverterIGridL3 {
            get {
                return GetU16<Quanotia.Units.Ampere>(16,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Watt InverterActivePower {
            get {
                return GetS32<Quanotia.Units.Watt>(18,Quanotia.Units.Watt.Unit);
            }
        }
        public Quanotia.Units.VoltAmpsReactive InverterReactivePower {
            get {
                return GetS32<Quanotia.Units.VoltAmpsReactive>(22,Quanotia.Units.VoltAmpsReactive.Unit);
            }
        }
        public Quanotia.Units.VoltAmps InverterApparentPower {
            get {
                return GetS32<Quanotia.Units.VoltAmps>(26,Quanotia.Units.VoltAmps.Unit);
            }
        }
        public System.UInt16 VariableData1 {
            get {
                return GetU16(30);
            }
        }
        public System.UInt16 VariableData2 {
            get {
                return GetU16(32);
            }
        }
        public System.UInt16 VariableData11 {
            get {
                return GetU16(34);
            }
        }
        public System.UInt16 VariableData12 {
            get {
                return GetU16(36);
            }
        }
        public System.UInt16 VariableData13 {
            get {
                return GetU16(38);
            }
        }
        public System.UInt16 AFCIArcFaultNum {
            get {
                return GetU16(40);
            }
        }
        public Quanotia.Contracts.Telemetry.StandardOperatingMode GridResponseMode {
            get {
                return (Quanotia.Contracts.Telemetry.StandardOperatingMode)GetU16(42);
            }
        }
        public Quanotia.Contracts.Telemetry.NationalStandards SafetyCountry {
            get {
                return (Quanotia.Contracts.Telemetry.NationalStandards)GetU16(44);
            }
        }
        public Quanotia.Units.Celsius TempIGBT {
            get {
                return GetS16<Quanotia.Units.Celsius>(46,Quanotia.Units.Celsius.Deci);
            }
        }
        public Quanotia.Units.Frequency Fgrid {
            get {
                return GetU16<Quanotia.Units.Frequency>(48,Quanotia.Units.Frequency.Centi);
            }
        }
        public Quanotia.Contracts.Telemetry.InverterstState AlarmCode {
            get {
                return (Quanotia.Contracts.Telemetry.InverterstState)GetU16(50);
            }
        }
        public Quanotia.Units.Celsius TempBattery {
            get {
                return GetS16<Quanotia.Units.Celsius>(52,Quanotia.Units.Celsius.Deci);
            }
        }
        public Quanotia.Contracts.Telemetry.FunSwitchState FunctionState {
            get {
                return (Quanotia.Contracts.Telemetry.FunSwitchState)GetU16(54);
            }
        }
        public System.UInt16 DRMStatus {
            get {
                return GetU16(56);
            }
        }
        public Quanotia.Units.Celsius TempInverterEnclosure {
            get {
                return GetS16<Quanotia.Units.Celsius>(58,Quanotia.Units.Celsius.Deci);
            }
        }
        public System.UInt32 Reserved0x814C {
            get {
                return GetU32(60);
            }
        }
        public System.UInt32 Reserved0x814E {
            get {
                return GetU32(64);
            }
        }
        public System.Decimal PowerLimitPct {
            get {
                return ((System.Decimal)GetU16(68))*new decimal(1,0,0,false,4);
            }
        }
        public System.Decimal PowerFactor {
            get {
                return ((System.Decimal)GetS16(70))*new decimal(1,0,0,false,3);
            }
        }
        public System.Decimal ReactivePowerLimitPct {
            get {
                return ((System.Decimal)GetU16(72))*new decimal(1,0,0,false,4);
            }
        }
        public Quanotia.Units.Celsius TempIGBT2 {
            get {
                return GetS16<Quanotia.Units.Celsius>(74,Quanotia.Units.Celsius.Deci);
            }
        }
        public Quanotia.Units.Volt Volt2Vref {
            get {
                return GetU16<Quanotia.Units.Volt>(76,Quanotia.Units.Volt.Deci);
            }
        }
        public System.UInt16 InternalCommStatus {
            get {
                return GetU16(78);
            }
        }
    }
}
