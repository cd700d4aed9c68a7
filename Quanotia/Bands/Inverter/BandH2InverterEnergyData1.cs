namespace Quanotia.Bands.Inverter
{
using System;
using System.CodeDom.Compiler;
using Quanotia.Bands;
using Quanotia.Contracts.Telemetry;

    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2InverterEnergyData1 : DataBackedBand
    {
        public BandH2InverterEnergyData1() : base(BandForge.GetMetadataFor<BandH2InverterEnergyData1>(),false)
        {
        }

        public BandH2InverterEnergyData1(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandH2InverterEnergyData1>())
        {
        }

        public BandH2InverterEnergyData1(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterEnergyData1>())
        {
        }


        /// <summary>
        /// Generation time today
        /// </summary>
        public TimeSpan GenerationHoursToday => GetU16(0, TimeSpan.FromHours(1));
        /// <summary>
        /// Generation time total
        /// </summary>
        public TimeSpan GenerationHoursTotal => GetU32(2, TimeSpan.FromHours(1));
        /// <summary>
        /// Today's generation
        /// </summary>
        public Quanotia.Units.WattHour PVEnergyToday => GetU32<Quanotia.Units.WattHour>(6,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// THis month's generation
        /// </summary>
        public Quanotia.Units.WattHour PVEnergyMonth => GetU32<Quanotia.Units.WattHour>(10,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// This year's generation
        /// </summary>
        public Quanotia.Units.WattHour PVEnergyYear => GetU32<Quanotia.Units.WattHour>(14,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Total reported PV generation
        /// </summary>
        public Quanotia.Units.WattHour PVEnergyTotal => GetU32<Quanotia.Units.WattHour>(18,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Charge today
        /// </summary>
        public Quanotia.Units.WattHour BatChargeEnergyToday => GetU32<Quanotia.Units.WattHour>(22,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Charge this month
        /// </summary>
        public Quanotia.Units.WattHour BatChargeEnergyMonth => GetU32<Quanotia.Units.WattHour>(26,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Charge this year
        /// </summary>
        public Quanotia.Units.WattHour BatChargeEnergyYear => GetU32<Quanotia.Units.WattHour>(30,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Charge total
        /// </summary>
        public Quanotia.Units.WattHour BatChargeEnergyTotal => GetU32<Quanotia.Units.WattHour>(34,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Discharge total today
        /// </summary>
        public Quanotia.Units.WattHour BatDischargeEnergyToday => GetU32<Quanotia.Units.WattHour>(38,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Discharge total this month
        /// </summary>
        public Quanotia.Units.WattHour BatDischargeEnergyMonth => GetU32<Quanotia.Units.WattHour>(42,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// THis year's discharge
        /// </summary>
        public Quanotia.Units.WattHour BatDischargeEnergyYear => GetU32<Quanotia.Units.WattHour>(46,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Total amount discharged
        /// </summary>
        public Quanotia.Units.WattHour BatDischargeEnergyTotal => GetU32<Quanotia.Units.WattHour>(50,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Inverter's estimate of generation
        /// </summary>
        public Quanotia.Units.WattHour InvGenEnergyToday => GetU32<Quanotia.Units.WattHour>(54,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Inverter's estimate of generation this month
        /// </summary>
        public Quanotia.Units.WattHour InvGenEnergyMonth => GetU32<Quanotia.Units.WattHour>(58,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Inverter year estimate of generation
        /// </summary>
        public Quanotia.Units.WattHour InvGenEnergyYear => GetU32<Quanotia.Units.WattHour>(62,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Inverter estimate of total generation
        /// </summary>
        public Quanotia.Units.WattHour InvGenEnergyTotal => GetU32<Quanotia.Units.WattHour>(66,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Consumption today
        /// </summary>
        public Quanotia.Units.WattHour TotalLoadEnergyToday => GetU32<Quanotia.Units.WattHour>(70,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Consumption this month
        /// </summary>
        public Quanotia.Units.WattHour TotalLoadEnergyMonth => GetU32<Quanotia.Units.WattHour>(74,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Consumption this year
        /// </summary>
        public Quanotia.Units.WattHour TotalLoadEnergyYear => GetU32<Quanotia.Units.WattHour>(78,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Total consumption
        /// </summary>
        public Quanotia.Units.WattHour TotalLoadEnergyTotal => GetU32<Quanotia.Units.WattHour>(82,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Consumption on the backup port today
        /// </summary>
        public Quanotia.Units.WattHour BackupLoadEnergyToday => GetU32<Quanotia.Units.WattHour>(86,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Consumption on the backup port this month
        /// </summary>
        public Quanotia.Units.WattHour BackupLoadEnergyMonth => GetU32<Quanotia.Units.WattHour>(90,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Consumption on the backup port this year
        /// </summary>
        public Quanotia.Units.WattHour BackupLoadEnergyYear => GetU32<Quanotia.Units.WattHour>(94,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Consumption on the backup port
        /// </summary>
        public Quanotia.Units.WattHour BackupLoadEnergyTotal => GetU32<Quanotia.Units.WattHour>(98,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// sell today 1
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyTodayL1 => GetU32<Quanotia.Units.WattHour>(102,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Sell this month 1
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyMonthL1 => GetU32<Quanotia.Units.WattHour>(106,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Sell this year l1
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyYearL1 => GetU32<Quanotia.Units.WattHour>(110,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Sell total 1
        /// </summary>
        public Quanotia.Units.WattHour SellEnergyTotalL1 => GetU32<Quanotia.Units.WattHour>(114,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy today l1
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyTodayL1 => GetU32<Quanotia.Units.WattHour>(118,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy this month l1
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyMonthL1 => GetU32<Quanotia.Units.WattHour>(122,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy this year L1
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyYearL1 => GetU32<Quanotia.Units.WattHour>(126,Quanotia.Units.WattHour.Centi);
        /// <summary>
        /// Buy total l1
        /// </summary>
        public Quanotia.Units.WattHour BuyEnergyTotalL1 => GetU32<Quanotia.Units.WattHour>(130,Quanotia.Units.WattHour.Centi);
    }
}
