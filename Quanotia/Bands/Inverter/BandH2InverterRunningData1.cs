namespace Quanotia.Bands.Inverter
{
using System;
using System.CodeDom.Compiler;
using Quanotia.Bands;
using Quanotia.Contracts.Telemetry;

    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2InverterRunningData1 : DataBackedBand
    {
        public BandH2InverterRunningData1() : base(BandForge.GetMetadataFor<BandH2InverterRunningData1>(),false)
        {
        }

        public BandH2InverterRunningData1(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandH2InverterRunningData1>())
        {
        }

        public BandH2InverterRunningData1(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterRunningData1>())
        {
        }


        /// <summary>
        /// Inverter time
        /// </summary>
        public DateTime InverterTime => GetDateTime4BytesSAJ(0);
        /// <summary>
        /// inverter working mode
        /// </summary>
        public Quanotia.Contracts.Telemetry.InverterWorkModeH2 InverterMode => (Quanotia.Contracts.Telemetry.InverterWorkModeH2) GetU16(8);
        /// <summary>
        /// 显示板故障
        /// </summary>
        public Quanotia.Contracts.Telemetry.H2DisplayFaultMsg DisplayFaultMsg => (Quanotia.Contracts.Telemetry.H2DisplayFaultMsg) GetU32(10);
        /// <summary>
        /// 1.控制板故障 2.动力板故障
        /// </summary>
        public Quanotia.Contracts.Telemetry.H2MasterCtrlFaultMsg1 MasterCtrlFaultMsg1 => (Quanotia.Contracts.Telemetry.H2MasterCtrlFaultMsg1) GetU32(14);
        /// <summary>
        /// 1.控制板故障 2.动力板故障
        /// </summary>
        public Quanotia.Contracts.Telemetry.H2MasterCtrlFaultMsg2 MasterCtrlFaultMsg2 => (Quanotia.Contracts.Telemetry.H2MasterCtrlFaultMsg2) GetU32(18);
        /// <summary>
        /// 电池故障
        /// </summary>
        public Quanotia.Contracts.Telemetry.H2BMSFaultMsg BMSFaultMsg => (Quanotia.Contracts.Telemetry.H2BMSFaultMsg) GetU32(22);
        /// <summary>
        /// 保留0x400D uint
        /// </summary>
        public uint Reserved0x400D => GetU32(26);
        /// <summary>
        /// Error cnt
        /// </summary>
        public ushort InverterErrorCount => GetU16(30);
        /// <summary>
        /// 散热器温度
        /// </summary>
        public Quanotia.Units.Celsius InverterHeatSinkTemp => GetS16<Quanotia.Units.Celsius>(32,Quanotia.Units.Celsius.Deci);
        /// <summary>
        /// Envirotemp
        /// </summary>
        public Quanotia.Units.Celsius InverterAmbientTemp => GetS16<Quanotia.Units.Celsius>(34,Quanotia.Units.Celsius.Deci);
        /// <summary>
        /// GFCI fault result
        /// </summary>
        public Quanotia.Units.Ampere InverterGFCI => GetS16<Quanotia.Units.Ampere>(36,Quanotia.Units.Ampere.Unit);
        /// <summary>
        /// 保留0x4013
        /// </summary>
        public ulong Reserved0x4013 => GetU8(38);
        /// <summary>
        /// DRM hardware status
        /// </summary>
        public ushort DRMHardwareStatus => GetU16(46);
        /// <summary>
        /// DRM software status
        /// </summary>
        public ushort DRMSoftwareStatus => GetU16(48);
        /// <summary>
        /// connection time
        /// </summary>
        public TimeSpan ConnTime => GetU16(50,TimeSpan.FromSeconds(1));
        /// <summary>
        /// Fault data serial number
        /// </summary>
        public ushort ErrorDataSN => GetU16(52);
        /// <summary>
        /// Set data serial number
        /// </summary>
        public ushort SettingDataSN => GetU16(54);
        /// <summary>
        /// FCAS trigger flag
        /// </summary>
        public ushort FCASTriggerFlag => GetU16(56);
        /// <summary>
        /// function 1
        /// </summary>
        public ushort FunctionOne => GetU16(58);
        /// <summary>
        /// function 2 
        /// </summary>
        public ushort FunctionTwo => GetU16(60);
        /// <summary>
        /// function 3
        /// </summary>
        public ushort FunctionThree => GetU16(62);
        /// <summary>
        /// function 4
        /// </summary>
        public ushort FunctionFour => GetU16(64);
        /// <summary>
        /// function 5
        /// </summary>
        public ushort FunctionFive => GetU16(66);
    }
}
