namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler;
    using Quanotia.Contracts.Telemetry;
    using Quanotia.Units;

    #pragma warning disable CA1062
    #pragma warning disable CA1721

    /// <summary>
    /// Inverter telemetry parameters.
    ///
    /// This band contains information about how to communicate with the physical inverter.
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHD : DataBackedBand
    {
        public BandBHD()
            : base(BandForge.GetMetadataFor<BandBHD>(), false)
        {
        }

        public BandBHD(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandBHD>())
        {
        }

        public BandBHD(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandBHD>())
        {
        }

#region BHD800
		/// <summary>
        /// DRM status
        /// </summary>
        public ETDRMStatus DRMStatus => (ETDRMStatus)GetU16(0);

        /// <summary>
        /// Batt type of ET inverter
        /// </summary>
        public FloatBattType BattTypeIndex => (FloatBattType)GetU16(2);

        /// <summary>
        /// BMS Status
        /// </summary>
        public BMSStatusMasks BMSStatus => (BMSStatusMasks)GetU16(4);

        /// <summary>
        /// BMS_Pack Temperature
        /// </summary>
        public Celsius BMSPackTemperature => GetU16<Celsius>(6, Celsius.Deci);

        /// <summary>
        /// BMS  Charge current limit
        /// </summary>
        public Ampere BMSChargeImax => GetU16<Ampere>(8, Ampere.Unit);

        /// <summary>
        /// BMS  Discharge current limit
        /// </summary>
        public Ampere BMSDischargeImax => GetU16<Ampere>(10, Ampere.Unit);

        /// <summary>
        /// BMS Error Code
        /// </summary>
        public BMSAlarmCodeET BMSErrorCodeL => (BMSAlarmCodeET)GetU16(12);

        /// <summary>
        /// BMS SOC
        /// </summary>
        public decimal SOC => 0.01M * GetU16(14);

        /// <summary>
        /// BMS SOH
        /// </summary>
        public decimal BMSSOH => 0.01M * GetU16(16);

        /// <summary>
        /// BMS Batttery strings
        /// </summary>
        public ushort BMSBatteryStrings => GetU16(18);

        /// <summary>
        /// BMS Warning code
        /// </summary>
        public BMSWarningCodeET BMSWarningCodeL => (BMSWarningCodeET)GetU16(20);

        /// <summary>
        /// BMS Protocol code
        /// </summary>
        public BMSProtocolCode BMSProtocolCode => (BMSProtocolCode)GetU16(22);

        public ushort BMSErrorCodeH => GetU16(24);

        public ushort BMSWarningCodeH => GetU16(26);
#endregion // BHD800

        }
}
