using Quanotia.Units;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Battery Configuration
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHF : DataBackedBand
    {
        public BandBHF()
            :base(BandForge.GetMetadataFor<BandBHF>(),false) { }

        public BandBHF(byte[] bytes)
            :base(bytes, BandForge.GetMetadataFor<BandBHF>()) { }

        public BandBHF(string encodedBytes)
            :base(encodedBytes,BandForge.GetMetadataFor<BandBHF>()) { }

        public ushort LeadBatCapacity => GetU16(0);

        public ushort BattStrings => GetU16(2);

        public Volt BattChargeVoltMax => GetU16<Volt>(4, Volt.Deci);

        public Ampere BattChargeCurrMax => GetU16<Ampere>(6, Ampere.Deci);

        public Volt BattVoltUnderMin => GetU16<Volt>(8, Volt.Deci);

        public Ampere BattDisChgCurrMax => GetU16<Ampere>(10, Ampere.Deci);

        public decimal BattSOCUnderMin => GetU16(12) * 0.01M;

        public Volt BattOfflineVoltUnderMin => GetU16<Volt>(14, Volt.Deci);

        public decimal BattOfflineSOCUnderMin => GetU16(16) * 0.01M;

        public ushort Reserved0xB12F => GetU16(18);
    }
}
