namespace Quanotia.Bands.Inverter
{
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHL : DataBackedBand
    {
        public BandBHL()
            : base(BandForge.GetMetadataFor<BandBHL>(), false)
        {
            // Do nothing.
        }

        public BandBHL(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandBHL>())
        {
            // Do nothing
        }

        public BandBHL(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandBHL>())
        {
            // Do nothing
        }

        public WattHour ActiveETotalSellR { get => this.GetU48<WattHour>(0, 0.01m * WattHour.Kilo); }
        public WattHour ActiveETotalSellS { get => this.GetU48<WattHour>(6, 0.01m * WattHour.Kilo); }
        public WattHour ActiveETotalSellT { get => this.GetU48<WattHour>(12, 0.01m * WattHour.Kilo); }
        public WattHour ActiveETotalSellTotal { get => this.GetU48<WattHour>(18, 0.01m * WattHour.Kilo); }
        public WattHour ActiveETotalBuyR { get => this.GetU48<WattHour>(24, 0.01m * WattHour.Kilo); }
        public WattHour ActiveETotalBuyS { get => this.GetU48<WattHour>(30, 0.01m * WattHour.Kilo); }
        public WattHour ActiveETotalBuyT { get => this.GetU48<WattHour>(36, 0.01m * WattHour.Kilo); }
        public WattHour ActiveETotalBuyTotal { get => this.GetU48<WattHour>(42, 0.01m * WattHour.Kilo); }
    }
}
