using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    #region Metadata-Generated Entity

    #region Auto-Generated

#pragma warning disable

    /// <summary>
    /// AdditionalBMSSettings (Protocol version: 4.11+) : 4 bytes, 0x60-0x61
    /// 
    /// This class exposes the following data:
    /// 
    /// <list type="bullet">
    /// <item />
    /// <term>Volt BMSDischargeVoltageLimit</term>
    /// <item />
    /// <term>BMSStatus BMSStatus</term>
    /// </list>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PAdditionalBMSSettings : DataBackedBand
    {
        #region Constructors

        /// <summary>
        /// No argument constructor
        /// </summary>
        public BandEH1PAdditionalBMSSettings()
            : base(BandForge.GetMetadataFor<BandEH1PAdditionalBMSSettings>(), false)
        {
        }

        /// <summary>
        /// Extracts the metadata from this type and parses the raw bytes into a new instance
        /// </summary>
        /// <param name="bytes"></param>
        public BandEH1PAdditionalBMSSettings(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandEH1PAdditionalBMSSettings>())
        {
        }

        /// <summary>
        /// Extracts the metadata from this type and parses the raw bytes (encoded as BASE64) into a new instance
        /// </summary>
        /// <param name="encodedBytes"></param>
        public BandEH1PAdditionalBMSSettings(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandEH1PAdditionalBMSSettings>())
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// BMS discharge voltage limit, in volts
        /// </summary>
        /// <value>
        /// Type: <see cref="Volt"/>
        /// </value>
        public Volt BMSDischargeVoltageLimit
        {
            get
            {
                return (Volt) GetU16<Volt>(0, Units.Volt.Deci);
            }
        }

        /// <summary>
        /// BMS status
        /// </summary>
        /// <value>
        /// Type: <see cref="BMSStatus"/>
        /// </value>
        public BMSStatus BMSStatus
        {
            get
            {
                return (BMSStatus)GetU16(2);
            }
        }

        #endregion
    }

#pragma warning restore

    #endregion

    #endregion
}
