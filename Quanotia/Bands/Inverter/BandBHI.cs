using System;

using Quanotia.Contracts;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHI : DataBackedBand
    {
        public BandBHI() : base(BandForge.GetMetadataFor<BandBHI>(), false)
        {

        }

        public BandBHI(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHI>())
        {
        }

        public BandBHI(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHI>())
        {
        }

        public bool StopSocProtect => GetBool(GetU16(0x00), 1, 0);

        public Volt BattFloatVolt => GetU16<Volt>(0x02, Volt.Deci);

        public Ampere BattFloatCurr => GetU16<Ampere>(0x04, Ampere.Deci);

        public TimeSpan BattToFloatTime => GetU16(0x06, TimeSpan.FromMinutes(1));

        public FloatBattType BattTypeIndex => (FloatBattType)GetU16(0x08);

        public bool DCVoltOutputKeepBattVoltOn => GetBool(GetU16(0x0c), 1, 0);

        public Volt BattAvgChgVolt => GetU16<Volt>(0x0e, Volt.Deci);

        public TimeSpan BatAvgChgHours => GetU16(0x10, TimeSpan.FromHours(1));

        public bool FeedPowerEnable => GetBool(GetU16(0x012), 1, 0);

        public Watt FeedPowerPara => GetS16<Watt>(0x014, Watt.Unit);

        public InverterETPowerMode EMSPowerMode => (InverterETPowerMode)(byte)GetU16(0x016);

        public Watt EMSPowerSet => GetS16<Watt>(0x018, Watt.Unit);

        public decimal BatBMSCurrLmtCoff => GetU16(0x01a) * 0.01m;

        public BMSProtocolCode BMSProtocolCode => (BMSProtocolCode)(ushort)GetU16(0x01c);

        public ushort StartTime1 => GetU16(0x01e);

        public ushort EndTime1 => GetU16(0x020);

        public decimal BatPowerPercent1 => GetS16(0x022) * 0.01m;

        public ushort WorkWeek1 => GetU16(0x024);

        public ushort StartTime2 => GetU16(0x026);

        public ushort EndTime2 => GetU16(0x028);

        public decimal BatPowerPercent2 => GetS16(0x02a) * 0.01m;

        public ushort WorkWeek2 => GetU16(0x02c);

        public ushort StartTime3 => GetU16(0x02e);

        public ushort EndTime3 => GetU16(0x030);

        public decimal BatPowerPercent3 => GetS16(0x032) * 0.01m;

        public ushort WorkWeek3 => GetU16(0x034);

        public ushort StartTime4 => GetU16(0x036);

        public ushort EndTime4 => GetU16(0x038);

        public decimal BatPowerPercent4 => GetS16(0x03a) * 0.01m;

        public ushort WorkWeek4 => GetU16(0x03c);

        public decimal BattStartChgSoc => GetU16(0x03e) * 0.001m;

        public decimal BattStopChgSoc => GetU16(0x040) * 0.001m;

        public bool ClearAllEconomicData => GetBool(GetU16(0x042), 1, 0);

        public bool FeedPowerEnable3Phase => GetBool(GetU16(0x044), 1, 0);

        public Watt RPhaseFeedPowerPara => GetS16<Watt>(0x046, Watt.Unit);

        public Watt SPhaseFeedPowerPara => GetS16<Watt>(0x048, Watt.Unit);

        public Watt TPhaseFeedPowerPara => GetS16<Watt>(0x04a, Watt.Unit);
    }
}
