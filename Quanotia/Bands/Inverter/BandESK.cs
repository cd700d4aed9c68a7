namespace Quanotia.Bands.Inverter
{
    using Quanotia.Contracts.Telemetry;

    using Quanotia.Units;
    using System;
    using System.CodeDom.Compiler;

    /// <summary>
    /// Band of type BandES + BandESK
    /// </summary>
    /// <remarks>
    /// Object of this type wrap around a byte[] buffer which represent one data backed Band object in a Inverter.
    /// The properties will get and set the value of this buffer without making any further copies of the buffer.
    /// Allowing for very fast serialisation and deserialisation of Band instances.
    /// </remarks>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESK : DataBackedBand
    {
                #region Constructors
        /// <summary>
        /// Create a blank BandESK
        /// </summary>
        public BandESK() : base(BandForge.GetMetadataFor<BandESK>(), false)
        { }

        /// <summary>
        /// Create a BandESK from a byte array
        /// </summary>
        /// <param name="bytes">The byte array will be used directly as the internal buffer, we will not make a copy of the data</param>
        public BandESK(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESK>())
        {}

        /// <summary>
        /// Create a BandESK from a string encoded base64 byte array
        /// </summary>
        /// <param name="encodedBytes">The string will be decoded into a byte[] which will be used as the interal buffer</param>
        public BandESK(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESK>())
        {}
        #endregion

        #region Methods
        /// <summary>
        /// Acitve battery charge upper voltage setpoint
        /// </summary>
        public decimal BattStartChgSoc
        {
            get => GetU16(0) * 0.01M;
        }
        /// <summary>
        /// Acitve battery discharge lower voltage setpoint
        /// </summary>
        public decimal BattStopChgSoc
        {
            get => GetU16(2) * 0.01M;
        }
        /// <summary>
        /// GoodWe ESS interface function is used to enable or disable the corresponding
        /// function according to the control command issued by the customer interface.
        /// </summary>
        public bool GoodWeActiveEnable
        {
            get => GetBool(GetU16(4), 1, 0, false);
        }
        #endregion
    }
}
