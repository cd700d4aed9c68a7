namespace Quanotia.Bands.Inverter
{
using System.CodeDom.Compiler;
using Quanotia.Bands;
using Quanotia.Contracts.Telemetry;

    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2InverterInfo : DataBackedBand
    {
        public BandH2InverterInfo() : base(BandForge.GetMetadataFor<BandH2InverterInfo>(),false)
        {
        }

        public BandH2InverterInfo(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandH2InverterInfo>())
        {
        }

        public BandH2InverterInfo(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterInfo>())
        {
        }


        /// <summary>
        /// InverterType u16
        /// </summary>
        public ushort InverterType => GetU16(0);
        /// <summary>
        /// Rated power u16
        /// </summary>
        public Quanotia.Units.VoltAmps RatedPower => GetU16<Quanotia.Units.VoltAmps>(2,Quanotia.Units.VoltAmps.Unit);
        /// <summary>
        /// SN num string[20]
        /// </summary>
        public string SerialNumber => GetBufS(6,20,StringProcessors.EmsProDecode);
        /// <summary>
        /// PC num string[20]
        /// </summary>
        public string PCNumber => GetBufS(26,20,StringProcessors.EmsProDecode);
        /// <summary>
        /// ARM version u16
        /// </summary>
        public ushort FWVersionARM => GetU16(46);
        /// <summary>
        /// DSP-M version u16
        /// </summary>
        public ushort FWVersionDSPMaster => GetU16(48);
        /// <summary>
        /// DSP-S version u16
        /// </summary>
        public ushort FWVersionDSPSlave => GetU16(50);
        /// <summary>
        /// Display HW version u16
        /// </summary>
        public ushort DisplayHWVersion => GetU16(52);
        /// <summary>
        /// Control board HW version u16
        /// </summary>
        public ushort CtrlHWVersion => GetU16(54);
    }
}
