using Quanotia.Contracts.Telemetry;

namespace Quanotia.Bands.Inverter
{
    #region Metadata-Generated Entity

    #region Auto-Generated

#pragma warning disable

    /// <summary>
    /// AFCISettings (Protocol version: 4.17+): 6 bytes, 0x68-0x6a
    /// 
    /// This class exposes the following data:
    /// 
    /// <list type="bullet">
    /// <item />
    /// <term>ushort AFCISoftVer</term>
    /// <item />
    /// <term>AFCIModuleFault AFCIModuleFaultStatus</term>
    /// <item />
    /// <term>AFCIArcFault AFCIArcFault</term>
    /// </list>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PAFCISettings : DataBackedBand
    {
        #region Constructors

        /// <summary>
        /// No argument constructor
        /// </summary>
        public BandEH1PAFCISettings()
            : base(BandForge.GetMetadataFor<BandEH1PAFCISettings>(), false)
        {
        }

        /// <summary>
        /// Extracts the metadata from this type and parses the raw bytes into a new instance
        /// </summary>
        /// <param name="bytes"></param>
        public BandEH1PAFCISettings(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandEH1PAFCISettings>())
        {
        }

        /// <summary>
        /// Extracts the metadata from this type and parses the raw bytes (encoded as BASE64) into a new instance
        /// </summary>
        /// <param name="encodedBytes"></param>
        public BandEH1PAFCISettings(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandEH1PAFCISettings>())
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// AFCI module software version
        /// </summary>
        /// <value>
        /// Type: <see cref="ushort"/>
        /// </value>
        public ushort AFCISoftVer
        {
            get
            {
                return GetU16(0);
            }
        }

        /// <summary>
        /// AFCI module fault status
        /// </summary>
        /// <value>
        /// Type: <see cref="AFCIModuleFault"/>
        /// </value>
        public AFCIModuleFault AFCIModuleFaultStatus
        {
            get
            {
                return (AFCIModuleFault)GetU16(2);
            }
        }

        /// <summary>
        /// AFCI arc failure result
        /// </summary>
        /// <value>
        /// Type: <see cref="AFCIArcFault"/>
        /// </value>
        public AFCIArcFault AFCIArcFault
        {
            get
            {
                return (AFCIArcFault)GetU16(4);
            }
        }

        #endregion
    }

#pragma warning restore

    #endregion

    #endregion
}
