using System.CodeDom.Compiler;
using System.Linq;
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
    public class BandESGPeripherals : DataBackedBand
    {
        public BandESGPeripherals()
            : base(BandForge.GetMetadataFor<BandESGPeripherals>(), false)
        {

        }

        public BandESGPeripherals(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESGPeripherals>())
        {
        }

        public BandESGPeripherals(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESGPeripherals>())
        {
        }
        public LEDState WiFiLEDState => (LEDState)GetU16(0);
        public LEDState ComLEDState => (LEDState)GetU16(2);
        public bool MeterCT1ReverseEnable => GetBool<int>(GetU16(4), 1, 0, true);
        public ushort ErrorLogReadPage => GetU16(6);
        public ushort ModbusTCPWithoutInternet => GetU16(8);
        public LEDState BackupLED => (LEDState)GetU16(10);
        public LEDState GridLED => (LEDState)GetU16(12);
        public LEDState SOCLED1 => (LEDState)GetU16(14);
        public LEDState SOCLED2 => (LEDState)GetU16(16);
        public LEDState SOCLED3 => (LEDState)GetU16(18);
        public LEDState SOCLED4 => (LEDState)GetU16(20);
        public LEDState BatteryLED => (LEDState)GetU16(22);
        public LEDState SystemLED => (LEDState)GetU16(24);
        public LEDState FaultLED => (LEDState)GetU16(26);
        public LEDState EnergyLED => (LEDState)GetU16(28);
        public LEDState LEDExternalControl => (LEDState)GetU16(30);
        public byte[] Reserved0xB7B5 => GetRaw(32, 8).ToArray();
        public bool Reserved0xB7B9 => GetBool<int>(GetU16(40), 1, 0, true);
        public Watt Reserved0xB7BA => GetS16<Watt>(42, Watt.Unit);
        public VoltAmpsReactive Reserved0xB7BB => GetS16<VoltAmpsReactive>(44, VoltAmpsReactive.Unit);
        public bool Reserved0xB7BC => GetBool<int>(GetU16(46), 1, 0, true);
        public bool Reserved0xB7BD => GetBool<int>(GetU16(48), 1, 0, true);
        public bool StopModeSaveEnable => GetBool<int>(GetU16(50), 1, 0, true);
        public bool Reserved0xB7BF => GetBool<int>(GetU16(52), 1, 0, true);
    }
}
