namespace Quanotia.Bands.Inverter
{
using System.CodeDom.Compiler;
using Quanotia.Bands;
using Quanotia.Contracts.Telemetry;

    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2InverterEnergyData2 : DataBackedBand
    {
        public BandH2InverterEnergyData2() : base(BandForge.GetMetadataFor<BandH2InverterEnergyData2>(),false)
        {
        }

        public BandH2InverterEnergyData2(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandH2InverterEnergyData2>())
        {
        }

        public BandH2InverterEnergyData2(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterEnergyData2>())
        {
        }


        /// <summary>
        /// Sell today l2
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyTodayL2 => GetU32<Quanotia.Units.WattHour>(0,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Sell this month l2
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyMonthL2 => GetU32<Quanotia.Units.WattHour>(4,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Sell year l2
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyYearL2 => GetU32<Quanotia.Units.WattHour>(8,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Sell total l2
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyTotalL2 => GetU32<Quanotia.Units.WattHour>(12,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// sell today l3
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyTodayL3 => GetU32<Quanotia.Units.WattHour>(16,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Sell this month
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyMonthL3 => GetU32<Quanotia.Units.WattHour>(20,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Sell year l3
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyYearL3 => GetU32<Quanotia.Units.WattHour>(24,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Sell total l3
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyTotalL3 => GetU32<Quanotia.Units.WattHour>(28,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy today 2
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyTodayL2 => GetU32<Quanotia.Units.WattHour>(32,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy this month 2
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyMonthL2 => GetU32<Quanotia.Units.WattHour>(36,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy this year 2
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyYearL2 => GetU32<Quanotia.Units.WattHour>(40,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy total l2
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyTotalL2 => GetU32<Quanotia.Units.WattHour>(44,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy today l3
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyTodayL3 => GetU32<Quanotia.Units.WattHour>(48,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy this month l3
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyMonthL3 => GetU32<Quanotia.Units.WattHour>(52,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy this year l3
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyYearL3 => GetU32<Quanotia.Units.WattHour>(56,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy total l3
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyTotalL3 => GetU32<Quanotia.Units.WattHour>(60,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Vector sum buy today
        /// </summary>
        public Quanotia.Units.WattHour VectorSumBuyEnergyToday => GetU32<Quanotia.Units.WattHour>(64,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Vector sum buy this month
        /// </summary>
        public Quanotia.Units.WattHour VectorSumBuyEnergyMonth => GetU32<Quanotia.Units.WattHour>(68,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Vector sum buy year
        /// </summary>
        public Quanotia.Units.WattHour VectorSumBuyEnergyYear => GetU32<Quanotia.Units.WattHour>(72,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Vector sum buy total
        /// </summary>
        public Quanotia.Units.WattHour VectorSumBuyEnergyTotal => GetU32<Quanotia.Units.WattHour>(76,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Vector sum sell today
        /// </summary>
        public Quanotia.Units.WattHour VectorSumSellEnergyToday => GetU32<Quanotia.Units.WattHour>(80,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Vector sum sell this month
        /// </summary>
        public Quanotia.Units.WattHour VectorSumSellEnergyMonth => GetU32<Quanotia.Units.WattHour>(84,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Vector sum sell year
        /// </summary>
        public Quanotia.Units.WattHour VectorSumSellEnergyYear => GetU32<Quanotia.Units.WattHour>(88,Quanotia.Units.WattHour.Centi);
        public Quanotia.Units.WattHour VectorSumSellEnergyTotal => GetU32<Quanotia.Units.WattHour>(92,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat1 charge energy today
        /// </summary>
        public Quanotia.Units.WattHour Bat1ChargeEnergyToday => GetU32<Quanotia.Units.WattHour>(96,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat1 charge energy month
        /// </summary>
        public Quanotia.Units.WattHour Bat1ChargeEnergyMonth => GetU32<Quanotia.Units.WattHour>(100,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat1 charge energy year
        /// </summary>
        public Quanotia.Units.WattHour Bat1ChargeEnergyYear => GetU32<Quanotia.Units.WattHour>(104,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat1 charge energy total
        /// </summary>
        public Quanotia.Units.WattHour Bat1ChargeEnergyTotal => GetU32<Quanotia.Units.WattHour>(108,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// BAt 1 discharge for the day
        /// </summary>
        public Quanotia.Units.WattHour Bat1DischargeEnergyToday => GetU32<Quanotia.Units.WattHour>(112,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// BAt 1 discharge for the month
        /// </summary>
        public Quanotia.Units.WattHour Bat1DischargeEnergyMonth => GetU32<Quanotia.Units.WattHour>(116,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// BAt 1 discharge for the year
        /// </summary>
        public Quanotia.Units.WattHour Bat1DischargeEnergyYear => GetU32<Quanotia.Units.WattHour>(120,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// BAt 1 discharge for the total
        /// </summary>
        public Quanotia.Units.WattHour Bat1DischargeEnergyTotal => GetU32<Quanotia.Units.WattHour>(124,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat2 charge for the day
        /// </summary>
        public Quanotia.Units.WattHour Bat2ChargeEnergyToday => GetU32<Quanotia.Units.WattHour>(128,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat2 charge for the month
        /// </summary>
        public Quanotia.Units.WattHour Bat2ChargeEnergyMonth => GetU32<Quanotia.Units.WattHour>(132,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat2 charge for the year
        /// </summary>
        public Quanotia.Units.WattHour Bat2ChargeEnergyYear => GetU32<Quanotia.Units.WattHour>(136,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat2 charge total
        /// </summary>
        public Quanotia.Units.WattHour Bat2ChargeEnergyTotal => GetU32<Quanotia.Units.WattHour>(140,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat 2 discharge today
        /// </summary>
        public Quanotia.Units.WattHour Bat2DischargeEnergyToday => GetU32<Quanotia.Units.WattHour>(144,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat 2 discharge this month
        /// </summary>
        public Quanotia.Units.WattHour Bat2DischargeEnergyMonth => GetU32<Quanotia.Units.WattHour>(148,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat 2 discharge this year
        /// </summary>
        public Quanotia.Units.WattHour Bat2DischargeEnergyYear => GetU32<Quanotia.Units.WattHour>(152,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Bat 2 discharge total
        /// </summary>
        public Quanotia.Units.WattHour Bat2DischargeEnergyTotal => GetU32<Quanotia.Units.WattHour>(156,Quanotia.Units.WattHour.Centi);
    }
}
