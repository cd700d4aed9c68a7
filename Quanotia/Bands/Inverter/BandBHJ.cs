using Quanotia.Contracts;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHJ : DataBackedBand
    {
        public BandBHJ() : base(BandForge.GetMetadataFor<BandBHJ>(), false)
        {

        }

        public BandBHJ(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHJ>())
        {
        }

        public BandBHJ(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHJ>())
        {
        }

        public ushort BMSVersion => GetU16(0x00);

        public ushort BattStrings => GetU16(0x02);

        public Volt WBMSBatChargeVMax => GetU16<Volt>(0x04, Volt.Deci);

        public Ampere WBMSBatChargeIMax => GetU16<Ampere>(0x06, Ampere.Deci);

        public Volt WBMSBatDisChargeVMin => GetU16<Volt>(0x08, Volt.Deci);

        public Ampere WBMSBatDisChargeIMax => GetU16<Ampere>(0x0a, Ampere.Deci);

        public Volt WBMSBatVoltage => GetU16<Volt>(0x0c, Volt.Deci);

        public Ampere WBMSBatCurrent => GetS16<Ampere>(0x0e, Ampere.Deci);

        public decimal WBMSBatSOC => GetU16(0x10) * 0.01m;

        public decimal WBMSBatSOH => GetU16(0x12) * 0.01m;

        public Celsius WBMSBatTemperature => GetS16<Celsius>(0x14, Celsius.Deci);

        public BMSWarningCodeET BMSWarningCode => (BMSWarningCodeET)(ushort)GetU32(0x16);

        public BMSAlarmCodeET BMSAlarmCode => (BMSAlarmCodeET)(ushort)GetU32(0x1a);

        public BMSStatusCodeET BMSStatus => (BMSStatusCodeET)GetU16(0x1e);
    }
}
