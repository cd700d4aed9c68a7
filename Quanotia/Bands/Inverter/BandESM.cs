namespace Quanotia.Bands.Inverter
{
    using Quanotia.Contracts.Telemetry;

    using Quanotia.Units;
    using System;
    using System.CodeDom.Compiler;

    /// <summary>
    /// Band of type BandES + BandESM
    /// </summary>
    /// <remarks>
    /// Object of this type wrap around a byte[] buffer which represent one data backed Band object in a Inverter.
    /// The properties will get and set the value of this buffer without making any further copies of the buffer.
    /// Allowing for very fast serialisation and deserialisation of Band instances.
    /// </remarks>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESM : DataBackedBand
    {
        #region Constructors
        /// <summary>
        /// Create a blank BandESM
        /// </summary>
        public BandESM() : base(BandForge.GetMetadataFor<BandESM>(), false)
        { }

        /// <summary>
        /// Create a BandESM from a byte array
        /// </summary>
        /// <param name="bytes">The byte array will be used directly as the internal buffer, we will not make a copy of the data</param>
        public BandESM(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESM>())
        {}

        /// <summary>
        /// Create a BandESM from a string encoded base64 byte array
        /// </summary>
        /// <param name="encodedBytes">The string will be decoded into a byte[] which will be used as the interal buffer</param>
        public BandESM(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESM>())
        {}
        #endregion
        #region Methods
        /// <summary>
        /// Dred off grid check
        /// </summary>
        public bool DredOffGridCheck
        {
            get => GetBool(GetU16(0), 1, 0, false);
        }
        #endregion
    }
}
