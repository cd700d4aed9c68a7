using System.CodeDom.Compiler;
using Newtonsoft.Json;
using NodaTime;
using NodaTime.Extensions;
using NodaTime.Text;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

#pragma warning disable S1135 // Track uses of "TODO" tags
#pragma warning disable S1066 // Collapsible "if" statements should be merged
#pragma warning disable S1199 // Nested block
#pragma warning disable S927  // Rename parameter (v)
#pragma warning disable S4487 // Unread private fields
#pragma warning disable S1172 // Remove unused method parameter
#pragma warning disable S1075 // URIs should not be hardcoded
#pragma warning disable S4040 // Culture and string comparisons

// ReSharper disable ConvertToAutoPropertyWithPrivateSetter
namespace Quanotia.Bands.Inverter
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESGMeterEnergy : DataBackedBand
    {
        public BandESGMeterEnergy()
            : base(BandForge.GetMetadataFor<BandESGMeterEnergy>(), false)
        {

        }

        public BandESGMeterEnergy(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESGMeterEnergy>())
        {
        }

        public BandESGMeterEnergy(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESGMeterEnergy>())
        {
        }
        public WattHour ActiveETotalSellL1 => GetU64<WattHour>(0, (0.01M) * WattHour.Kilo);
        public WattHour ActiveETotalSellL2 => GetU64<WattHour>(8, (0.01M) * WattHour.Kilo);
        public WattHour ActiveETotalSellL3 => GetU64<WattHour>(16, (0.01M) * WattHour.Kilo);
        public WattHour ActiveETotalSellTotal => GetU64<WattHour>(24, (0.01M) * WattHour.Kilo);
        public WattHour ActiveETotalBuyL1 => GetU64<WattHour>(32, (0.01M) * WattHour.Kilo);
        public WattHour ActiveETotalBuyL2 => GetU64<WattHour>(40, (0.01M) * WattHour.Kilo);
        public WattHour ActiveETotalBuyL3 => GetU64<WattHour>(48, (0.01M) * WattHour.Kilo);
        public WattHour ActiveETotalBuyTotal => GetU64<WattHour>(56, (0.01M) * WattHour.Kilo);
    }
}
