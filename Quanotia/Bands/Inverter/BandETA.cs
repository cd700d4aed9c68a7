using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

#pragma warning disable 1591

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    ///     <para>This is the first band in every IECBand, and has some basic info about the device and versions.</para>
    ///     <para>
    ///         This is a generated class based on its Band specification in a JSON csv findable as
    ///         InverterV19As4791.IECBandEa
    ///     </para>
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETA : DataBackedBand, IPrimaryBand, IBand
    {
        public BandETA() : base(BandForge.GetMetadataFor<BandETA>())
        {
        }

        public BandETA(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETA>())
        {
        }

        public BandETA(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETA>())
        {
        }

        /// <summary>
        /// Protocol version
        /// </summary>
        public UInt16 ModbusProtocolVersion => GetU16(0);

        public Watt RatedPower => GetU16<Watt>(2, Watt.Unit);

        /// <summary>
        /// 0： single phase
        /// 1： three phase
        /// </summary>
        public UInt16 ACOutputType => GetU16(4);

        /// <summary>
        /// Serial number	Inverter serial number.
        /// </summary>
        public String SerialNumber => GetBufS(6, 16, StringProcessors.GoodweDecode);

        /// <summary>
        /// To identify the model of inverter
        /// </summary>
        public String ModelName => GetBufS(22, 10, StringProcessors.GoodweDecode);

        public UInt16 DSP1SoftwareVersion => GetU16(32);
        public UInt16 DSP2SoftwareVersion => GetU16(34);

        public UInt16 DSPSVNVersion => GetU16(36);

        /// <summary>
        /// Software version of control board 1	Software version of control board 1
        /// </summary>
        public UInt16 ARMSoftwareVersion => GetU16(38);

        public UInt16 ARMSVNVersion => GetU16(40);

        public String DSPInternalFirmwareVer => GetBufS(42, 12, StringProcessors.GoodweDecode);
        public String ARMInternalFirmwareVer => GetBufS(54, 12, StringProcessors.GoodweDecode);

        public string GetFirmwareVersionString() => $"{InverterAdapterHelper.GetDSPVersionFromInternal(DSPInternalFirmwareVer)}{InverterAdapterHelper.GetDSPVersionFromInternal(DSPInternalFirmwareVer)}{InverterAdapterHelper.GetARMVersionFromInternal(ARMInternalFirmwareVer)}";
    }
}
