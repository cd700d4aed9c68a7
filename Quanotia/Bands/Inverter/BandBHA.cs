using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler;
    [GeneratedCode("Quanotia.Tools.BandGenerator","1.0.0.0")]
    public class BandBHA : DataBackedBand, IPrimaryBand
    {
        public BandBHA() : base(BandForge.GetMetadataFor<BandBHA>(), false)
        { }

        public BandBHA(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHA>()) { }

        public BandBHA(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHA>()) { }

        /// <summary>
        /// Modbus protocol version
        /// </summary>
        public ushort ModbusProtocolVersion => GetU16(0);
        
        public Watt RatedPower => GetU16(2, Watt.Unit);
        
        public ushort ACOutputType => GetU16(4);
        
        public string SerialNumber => GetBufS(6, 16, StringProcessors.GoodweDecode);// string decoded as 16 byte ascii
        
        public string ModelName => GetBufS(22, 10, StringProcessors.GoodweDecode);// string decoded as 10 byte ascii

        public ushort DSP1SoftwareVersion => GetU16(32);

        public ushort DSP2SoftwareVersion => GetU16(34);

        public ushort DSPSVNVersion => GetU16(36);

        public ushort ARMSoftwareVersion => GetU16(38);

        public ushort ARMSVNVersion => GetU16(40);
        
        public string DSPInternalFirmwareVer => GetBufS(42, 12, StringProcessors.GoodweDecode);// string decoded as 12 byte ascii

        /// <summary>
        /// Raw post-decoding string
        /// </summary>
        public string ARMInternalFirmwareVer => GetBufS(54, 12, StringProcessors.GoodweDecode);

        public string GetFirmwareVersionString() => $"{InverterAdapterHelper.GetDSPVersionFromInternal(DSPInternalFirmwareVer)}{InverterAdapterHelper.GetDSPVersionFromInternal(DSPInternalFirmwareVer)}{InverterAdapterHelper.GetARMVersionFromInternal(ARMInternalFirmwareVer)}";
    }
}
