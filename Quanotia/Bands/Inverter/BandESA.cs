using System.CodeDom.Compiler;
using Quanotia.Contracts.Telemetry;
using Quanotia.Public;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// ESA is common inverter running data shown by LCD
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESA : DataBackedBand, IPrimaryBand
    {
        public BandESA() : base(BandForge.GetMetadataFor<BandESA>(), false)
        {
        }

        public BandESA(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESA>())
        {
        }

        public BandESA(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESA>())
        {
        }

        /// <summary>
        ///Sequence 0 Serial number of inverter
        /// </summary>
        public string SerialNumber => GetBufS(0, 16, StringProcessors.GoodweDecode);

        /// <summary>
        ///Sequence 16 Nominal voltage of inverter's PV
        /// </summary>
        public string NominalVpv => GetBufS(16, 4, StringProcessors.GoodweDecode);

        /// <summary>
        ///Sequence 20 Comprehensive version of firmware
        /// </summary>
        public string FirmwareVersionString => GetBufS(20, 12, StringProcessors.GoodweDecode);

        /// <summary>
        ///Sequence 32 Model No. of inverter (energy storage inverter)
        /// </summary>
        public string ModelName => GetBufS(32, 10, StringProcessors.GoodweDecode);

        /// <summary>
        ///Sequence 42 DSP firmware version of inverter (energy storage inverter)
        /// </summary>
        public string DSPFirmwareVersion => GetBufS(42, 12, StringProcessors.GoodweDecode);

        /// <summary>
        ///Sequence 54 ARM firmware version of inverter (energy storage inverter)
        /// </summary>
        public string ARMFirmwareVersion => GetBufS(54, 12, StringProcessors.GoodweDecode);

        /// <summary>
        ///Sequence 66 Inverter's software ID
        /// </summary>
        public string ManufacturerInfo => GetBufS(66, 16, StringProcessors.GoodweDecode);

        /// <summary>
        ///Sequence 82 firmware version
        /// </summary>
        public ushort FirmwareVersion => GetU16(82);

        /// <summary>
        ///Sequence 84 Arm firmware update result
        /// </summary>
        public UpdateResult ArmUpdateResult => (UpdateResult)GetU16(84);

        /// <summary>
        ///Sequence 86 DSP firmware update result
        /// </summary>
        public UpdateResult DspUpdateResult => (UpdateResult)GetU16(86);

        public string GetFirmwareVersionString() => InverterAdapterHelper.GetDSPVersionFromInternal(DSPFirmwareVersion) + InverterAdapterHelper.GetDSPVersionFromInternal(DSPFirmwareVersion) + InverterAdapterHelper.GetARMVersionFromInternal(ARMFirmwareVersion);
    }
}
