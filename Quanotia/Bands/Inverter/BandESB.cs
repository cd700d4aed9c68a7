using System.CodeDom.Compiler;
using System;
using System.Collections.Generic;
using System.Globalization;
using Quanotia.Contracts.Telemetry;
using Quanotia.Public;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// ESB: Inverter running data that is recorded from LCD
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESB : DataBackedBand
    {
        public BandESB() : base(BandForge.GetMetadataFor<BandESB>(), false)
        {
        }

        public BandESB(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESB>())
        {
        }

        public BandESB(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESB>())
        {
        }

        /// <summary>
        ///Sequence 0 pv1 input voltage
        /// </summary>
        public Volt Vpv1 => GetU16<Volt>(0, Volt.Deci);

        /// <summary>
        ///Sequence 2 pv1 input current
        /// </summary>
        public Ampere Ipv1 => GetS16<Ampere>(2, Ampere.Deci);
        /// <summary>
        ///Sequence 4 pv1 input mode
        /// </summary>
        public PvMode PV1Mode => (PvMode)(byte)GetU16(4);

        /// <summary>
        ///Sequence 6 pv2 input voltage
        /// </summary>
        public Volt Vpv2 => GetU16<Volt>(6, Volt.Deci);

        /// <summary>
        ///Sequence 8 pv2 input current
        /// </summary>
        public Ampere Ipv2 => GetS16<Ampere>(8, Ampere.Deci);
        /// <summary>
        ///Sequence 10 pv2 input mode
        /// </summary>
        public PvMode PV2Mode => (PvMode)(byte)GetU16(10);

        /// <summary>
        ///Sequence 12 battery 1 Voltage
        /// </summary>
        public Volt VBattery1 => GetU16<Volt>(12, Volt.Deci);

        /// <summary>
        ///Sequence 14 TBD x0507
        /// </summary>
        public UInt16 TBDx0507 => GetU16(14);

        /// <summary>
        ///Sequence 16 battery status
        /// </summary>
        public BMSStatusMasks BMSStatus => (BMSStatusMasks)GetU16(16);

        /// <summary>
        ///Sequence 18 battery Temperature
        /// </summary>
        public Celsius BMSPackTemp => GetS16<Celsius>(18, Celsius.Deci);

        /// <summary>
        ///Sequence 20 battery 1 Current (- is out, + is in)
        /// </summary>
        public Ampere IBattery1 => GetS16<Ampere>(20, Ampere.Deci);

        /// <summary>
        ///Sequence 22 battery Charge max current
        /// </summary>
        public Ampere BMSChargeIMax => GetS16<Ampere>(22, Ampere.Unit);

        /// <summary>
        ///Sequence 24 battery Discharge max current
        /// </summary>
        public Ampere BMSDischargeIMax => GetS16<Ampere>(24, Ampere.Unit);

        /// <summary>
        ///Sequence 26 battery error code
        /// </summary>
        public BatteryErrorMasks BMSErrorCode => (BatteryErrorMasks)GetU16(26);

        /// <summary>
        ///Sequence 28 battery Remaining Capacity percentage
        /// </summary>
        public decimal SOC => GetU16(28) * 0.01m;

        /// <summary>
        ///Sequence 30 inverter warning code
        /// </summary>
        public UInt16 InverterWarningCode => GetU16(30);

        /// <summary>
        ///Sequence 32 TBD x0510
        /// </summary>
        public UInt16 TBDx0510 => GetU16(32);

        /// <summary>
        ///Sequence 34 battery SOH
        /// </summary>
        public decimal BMS_SoH => GetU16(34) * 0.01m;

        public BattMode BatteryWorkMode => (BattMode)(byte)GetU16(36);

        /// <summary>
        ///Sequence 38 battery warning code
        /// </summary>
        public BatteryErrorMasks BMSWarningCode => (BatteryErrorMasks)(ushort)GetU32(38);

        public bool MeterStatus => this.GetBool<int>(GetU16(42), 1, 0, true);

        /// <summary>
        ///Sequence 44 GRID V
        /// </summary>
        public Volt VGrid => GetU16<Volt>(44, Volt.Deci);

        /// <summary>
        ///Sequence 46 GRID I
        /// </summary>
        public Ampere IGrid => GetS16<Ampere>(46, Ampere.Deci);

        /// <summary>
        ///Sequence 48 Grid Ct Metered Power
        /// </summary>
        public Watt PGrid => GetS16<Watt>(48, Watt.Unit);

        /// <summary>
        ///Sequence 50 Grid Frequency
        /// </summary>
        public Frequency FGrid => GetU16<Frequency>(50, Frequency.Centi);

        /// <summary>
        ///Sequence 52 Grid Code
        /// </summary>
        public GridMode GridMode => (GridMode)(byte)GetU16(52);

        /// <summary>
        ///Sequence 54 Load Voltage
        /// </summary>
        public Volt VLoad => GetU16<Volt>(54, Volt.Deci);

        /// <summary>
        ///Sequence 56 Load Current
        /// </summary>
        public Ampere ILoad => GetS16<Ampere>(56, Ampere.Deci);

        /// <summary>
        ///Sequence 58 On-grid Load Power
        /// </summary>
        public Watt OnGridLoadPower => GetU16<Watt>(58, Watt.Unit);

        /// <summary>
        ///Sequence 60 Load Frequency
        /// </summary>
        public Frequency FLoad => GetU16<Frequency>(60, Frequency.Centi);

        /// <summary>
        ///Sequence 62 Load Mode
        /// </summary>
        public LoadMode LoadMode => (LoadMode)(byte)GetU16(62);

        /// <summary>
        ///Sequence 64 Workmode
        /// </summary>
        public InverterWorkMode WorkMode => (InverterWorkMode)(byte)GetU16(64);

        /// <summary>
        ///Sequence 66 inverter Temperature
        /// </summary>
        public Celsius Temperature => GetS16<Celsius>(66, Celsius.Deci);

        /// <summary>
        ///Sequence 68 inverter fault code
        /// </summary>
        public InverterErrorMode ErrorMessage => (InverterErrorMode)GetU32(68);

        /// <summary>
        ///Sequence 72 Total power to grid
        /// </summary>
        public WattHour EGridTotal => GetU32<WattHour>(72, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 76 Time synchronized with internet server and SEMS portal
        /// </summary>
        public TimeSpan HGridTotal => GetU32(76, TimeSpan.FromHours(1));

        /// <summary>
        ///Sequence 80 Power to grid of the day
        /// </summary>
        public WattHour EGridDay => GetU16<WattHour>(80, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 82 load energy of the day
        /// </summary>
        public WattHour ELoadDay => GetU16<WattHour>(82, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 84 total load power
        /// </summary>
        public WattHour ETotalLoad => GetU32<WattHour>(84, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 88 Total power
        /// </summary>
        public Watt TotalPower => GetS16<Watt>(88, Watt.Unit);

        /// <summary>
        ///Sequence 90 total energy of PV input
        /// </summary>
        public WattHour EPvTotal => GetU32<WattHour>(90, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 94 power grid status
        /// </summary>
        public GridInOutFlag GridInOutFlag => (GridInOutFlag)(byte)GetU16(94);

        /// <summary>
        ///Sequence 96 Backup load Power
        /// </summary>
        public Watt BackupLoadPower => GetU16<Watt>(96, Watt.Unit);

        public short MeterPowerFactor => GetS16(98);

        public DiagStatus DiagStatus => (DiagStatus)GetU32(100);

        public DRMStatus DRMStatus => (DRMStatus)GetU16(104);

        public float ETotalSellF => GetFloat(106);

        public float ETotalBuyF => GetFloat(110);

        /// <summary>
        ///Sequence 114 pv3 input voltage
        /// </summary>
        public Volt Vpv3 => GetU16<Volt>(114, Volt.Deci);

        /// <summary>
        ///Sequence 116 pv3 input current
        /// </summary>
        public Ampere Ipv3 => GetU16<Ampere>(116, Ampere.Deci);

        /// <summary>
        ///Pv3 Mode
        /// </summary>
        public PvMode PV3Mode => (PvMode)(byte)GetU16(118);

        /// <summary>
        ///Sequence 120 off-grid socket Generating Expected Voltage
        /// </summary>
        public Volt VGridUo => GetU16<Volt>(120, Volt.Deci);

        /// <summary>
        ///Sequence 122 off-grid socket Generating Expected Current
        /// </summary>
        public Ampere IGridUo => GetS16<Ampere>(122, Ampere.Deci);

        /// <summary>
        ///Sequence 124 On-grid socket on voltage
        /// </summary>
        public Volt VGridWo => GetU16<Volt>(124, Volt.Deci);

        /// <summary>
        ///Sequence 126 On-grid socket output current
        /// </summary>
        public Ampere IGridWo => GetS16<Ampere>(126, Ampere.Deci);

        /// <summary>
        ///Sequence 128 Total energy stored
        /// </summary>
        public WattHour EBatteryCharge => GetU32<WattHour>(128, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 132 Total discharge from energy storage
        /// </summary>
        public WattHour EBatteryDischarge => GetU32<WattHour>(132, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 136 pv1 input power
        /// </summary>
        public Watt Ppv1 => GetU16<Watt>(136, Watt.Unit);

        /// <summary>
        ///Sequence 138 pv2 input power
        /// </summary>
        public Watt Ppv2 => GetU16<Watt>(138, Watt.Unit);

        /// <summary>
        ///Sequence 140 pv3 input power
        /// </summary>
        public Watt Ppv3 => GetU16<Watt>(140, Watt.Unit);

        /// <summary>
        ///Sequence 142 Battery power
        /// </summary>
        public Watt BatteryPower => GetU16<Watt>(142, Watt.Unit);

        /// <summary>
        ///Sequence 144 Total energy sold by inverter
        /// </summary>
        public WattHour ETotalSellI => GetU32<WattHour>(144, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 148 Total energy purchased by inverter
        /// </summary>
        public WattHour ETotalBuyI => GetU32<WattHour>(148, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 152 charge energy of the day
        /// </summary>
        public WattHour EBatChargeToday => GetU16<WattHour>(152, 0.1m * WattHour.Kilo);

        /// <summary>
        ///Sequence 154 Discharge energy of the day
        /// </summary>
        public WattHour EBatDischargeToday => GetU16<WattHour>(154, 0.1m * WattHour.Kilo);

        /// <summary>
        /// Codes to show to the users
        /// </summary>
        public virtual List<string> InverterWarningCodeText => ProcessInverterWarningCode(InverterWarningCode);

        /// <summary>
        /// Extracts text codes from Inverter Warning Code
        /// </summary>
        public static List<string> ProcessInverterWarningCode(ushort inverterWarningCode)
        {
            var list = new List<string>();
            if (inverterWarningCode <= 64)
            {
                foreach (InverterWarningCodeESLower value in Enum.GetValues(typeof(InverterWarningCodeESLower)))
                {
                    if ((inverterWarningCode & (ushort)value) == (ushort)value)
                    {
                        list.Add(value.ToString());
                    }
                }
            }
            else
            {
                foreach (InverterWarningCodeESUpper value in Enum.GetValues(typeof(InverterWarningCodeESUpper)))
                {
                    if (inverterWarningCode == (ushort)value)
                    {
                        list.Add(value.ToString());
                        break;
                    }
                }

                if(list.Count <= 0) {
					list.Add(inverterWarningCode.ToString(CultureInfo.InvariantCulture));
				}                
            }
            return list;
        }
    }
}
