namespace Quanotia.Bands.Inverter
{
    using Quanotia.Contracts.Telemetry;

    using Quanotia.Units;
    using System;
    using System.CodeDom.Compiler;

    /// <summary>
    /// Band of type BandES + BandESGridSafetyB
    /// </summary>
    /// <remarks>
    /// Object of this type wrap around a byte[] buffer which represent one data backed Band object in a Inverter.
    /// The properties will get and set the value of this buffer without making any further copies of the buffer.
    /// Allowing for very fast serialisation and deserialisation of Band instances.
    /// </remarks>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESGridSafetyB : DataBackedBand
    {
                #region Constructors
        /// <summary>
        /// Create a blank BandESGridSafetyB
        /// </summary>
        public BandESGridSafetyB() : base(BandForge.GetMetadataFor<BandESGridSafetyB>(), false)
        { }

        /// <summary>
        /// Create a BandESGridSafetyB from a byte array
        /// </summary>
        /// <param name="bytes">The byte array will be used directly as the internal buffer, we will not make a copy of the data</param>
        public BandESGridSafetyB(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESGridSafetyB>())
        {}

        /// <summary>
        /// Create a BandESGridSafetyB from a string encoded base64 byte array
        /// </summary>
        /// <param name="encodedBytes">The string will be decoded into a byte[] which will be used as the interal buffer</param>
        public BandESGridSafetyB(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESGridSafetyB>())
        {}
        #endregion
        #region Methods
        /// <summary>
        /// StopTransitionFrequency1.
        /// </summary>
        public Frequency PowerFreqFStopChg
        {
            get => GetU16<Frequency>(0, Frequency.Centi);
        }
        /// <summary>
        /// StopTransitionFrequency2.
        /// </summary>
        public Frequency PowerFreqFStopTransition
        {
            get => GetU16<Frequency>(2, Frequency.Centi);
        }
        /// <summary>
        /// StopTransitionFrequency enable.
        /// </summary>
        public bool PowerAndFrequencyCurveEnabled2
        {
            get => GetBool(GetU16(4), 1, 0, false);
        }
        #endregion
    }
}
