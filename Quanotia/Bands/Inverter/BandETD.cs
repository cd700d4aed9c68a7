using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
    using Quanotia.Units;
    using Quanotia.Contracts.Telemetry;
    
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETD: DataBackedBand
    {
        /// <summary>
        /// Respond with a "band", useful as a template for new implementation
        /// </summary>
        public BandETD() : base(BandForge.GetMetadataFor<BandETD>(), false)
        {
            
        }

        /// <summary>
        /// Decode an existing set of data in the form of a byte array
        /// </summary>
        /// <param name="bytes"></param>
        public BandETD(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETD>())
        {
            
        }

        /// <summary>
        /// Decode an existing set of data in the form of a base64 encoded string
        /// </summary>
        /// <param name="encodedBytes"></param>
        public BandETD(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETD>())
        {
            
        }

        public ETDRMStatus DRMStatus => (ETDRMStatus)GetU16(0);

        public FloatBattType BattTypeIndex => (FloatBattType)GetU16(2);

        public BMSStatusMasks BMSStatus => (BMSStatusMasks)GetU16(4);

        public Celsius BMSPackTemperature => this.GetU16<Celsius>(6, Celsius.Deci);

        public Ampere BMSChargeImax => this.GetU16<Ampere>(8, Ampere.Unit);

        public Ampere BMSDischargeImax => this.GetU16<Ampere>(10, Ampere.Unit);

        public BMSAlarmCodeET BMSErrorCodeL => (BMSAlarmCodeET)GetU16(12);

        public decimal SOC => GetU16(14) * 0.01M;

        public decimal BMSSOH => GetU16(16) * 0.01M;

        public ushort BMSBatteryStrings => GetU16(18);

        public BMSWarningCodeET BMSWarningCodeL => (BMSWarningCodeET)GetU16(20);

        public BMSProtocolCode BMSProtocolCode => (BMSProtocolCode)GetU16(22);

        public ushort BMSErrorCodeH => GetU16(24);

        public ushort BMSWarningCodeH => GetU16(26);
    }
}
