namespace Quanotia.Bands.Inverter
{
    using Quanotia.Contracts.Telemetry;

    using Quanotia.Units;
    using System;
    using System.CodeDom.Compiler;

    /// <summary>
    /// Band of type BandES + BandESN
    /// </summary>
    /// <remarks>
    /// Object of this type wrap around a byte[] buffer which represent one data backed Band object in a Inverter.
    /// The properties will get and set the value of this buffer without making any further copies of the buffer.
    /// Allowing for very fast serialisation and deserialisation of Band instances.
    /// </remarks>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESN : DataBackedBand
    {
        #region Constructors
        /// <summary>
        /// Create a blank BandESN
        /// </summary>
        public BandESN() : base(BandForge.GetMetadataFor<BandESN>(), false)
        { }

        /// <summary>
        /// Create a BandESN from a byte array
        /// </summary>
        /// <param name="bytes">The byte array will be used directly as the internal buffer, we will not make a copy of the data</param>
        public BandESN(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESN>())
        {}

        /// <summary>
        /// Create a BandESN from a string encoded base64 byte array
        /// </summary>
        /// <param name="encodedBytes">The string will be decoded into a byte[] which will be used as the interal buffer</param>
        public BandESN(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESN>())
        {}
        #endregion

        #region Methods
        /// <summary>
        /// Meter CT1 reverse
        /// </summary>
        public bool MeterCT1ReverseEnable
        {
            get => GetBool(GetU16(0), 1, 0, false);
        }
        /// <summary>
        /// Error Code For Display On LCD
        /// </summary>
        public ushort ErrLogCurrentPage
        {
            get => GetU16(2);
        }
        #endregion
    }
}
