namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler; // For generated code
    using Quanotia.Units;

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETF : DataBackedBand
    {
        public BandETF()
            : base(BandForge.GetMetadataFor<BandETF>(), false)
        {
        }

        public BandETF(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandETF>())
        {
        }

        public BandETF(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandETF>())
        {
        }

        // Accessor properties go here
        public ushort  LeadBatCapacity => GetU16(0);

        public ushort BattStrings => GetU16(2);

        public Volt BattChargeVoltMax => this.GetU16<Volt>(4, Volt.Deci);

        public Ampere BattChargeCurrMax => this.GetU16<Ampere>(6, Ampere.Deci);

        public Volt BattVoltUnderMin => this.GetU16<Volt>(8, Volt.Deci);

        public Ampere BattDisChgCurrMax => this.GetU16<Ampere>(10, Ampere.Deci);

        public decimal BattSOCUnderMin => GetU16(12) * 0.01m;

        public Volt BattOfflineVoltUnderMin => this.GetU16<Volt>(14, Volt.Deci);

        public decimal BattOfflineSOCUnderMin => GetU16(16) * 0.01m;

        public ushort Reserved0xB12F => GetU16(18);
    }
}
