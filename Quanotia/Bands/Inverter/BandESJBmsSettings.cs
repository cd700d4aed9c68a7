namespace Quanotia.Bands.Inverter {
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESJBmsSettings : DataBackedBand {
        public BandESJBmsSettings() : base(BandForge.GetMetadataFor<BandESJBmsSettings>(), false) {}
        public BandESJBmsSettings(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESJBmsSettings>()) {}
        public BandESJBmsSettings(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESJBmsSettings>()) {}

        public Quanotia.Units.Ampere BMSBattVersion { get { var value = GetU16<Quanotia.Units.Ampere>(0, Quanotia.Units.Ampere.Unit); return value;  } }
        public ushort BMSBattStrings { get { var value = GetU16(2); return value;  } }
        public Quanotia.Units.Volt BMSBattChargeVMax { get { var value = GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Ampere BMSBattChargeIMax { get { var value = (Quanotia.Units.Ampere)GetU16(6); return value;  } }
        public Quanotia.Units.Volt BMSBattDischargeVMin { get { var value = GetU16<Quanotia.Units.Volt>(8, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Ampere BMSBattDischargeIMax { get { var value = GetU16<Quanotia.Units.Ampere>(10, Quanotia.Units.Ampere.Unit); return value;  } }
        public Quanotia.Units.Volt BMSBattVoltage { get { var value = GetU16<Quanotia.Units.Volt>(12, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Ampere BMSBattCurrent { get { var value = GetU16<Quanotia.Units.Ampere>(14, Quanotia.Units.Ampere.Deci); return value;  } }
        public decimal BMSBattSoC_0to1 { get { var value = GetU16(16) * 0.001M; return value;  } }
        public decimal BMSBattSoH_0to1 { get { var value = GetU16(18) * 0.001M; return value;  } }
        public Quanotia.Units.Celsius BMSBattTemperature { get { var value = GetS16<Quanotia.Units.Celsius>(20, Quanotia.Units.Celsius.Deci); return value;  } }
        public Quanotia.Contracts.Telemetry.BMSWarningCodeET BMSBattWarningCode { get { var value = (Quanotia.Contracts.Telemetry.BMSWarningCodeET)(ushort)GetU32(22); return value;  } }
        public Quanotia.Contracts.Telemetry.BMSAlarmCodeET BMSBattAlarmCode { get { var value = (Quanotia.Contracts.Telemetry.BMSAlarmCodeET)(ushort)GetU32(26); return value;  } }
        public Quanotia.Contracts.Telemetry.BMSStatusCodeET BMSBattStatus { get { var value = (Quanotia.Contracts.Telemetry.BMSStatusCodeET)GetU16(30); return value;  } }
    }
}
