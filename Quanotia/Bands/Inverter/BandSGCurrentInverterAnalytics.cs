using Quanotia.Units;

namespace Quanotia.Bands.Inverter;

/// <summary>
/// Band representing current inverter analytics from SG inverters
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
public class BandSGCurrentInverterAnalytics : DataBackedBand
{
    /// <summary>
    /// Default constructor of the SGCurrentInverterAnalytics band
    /// </summary>
    public BandSGCurrentInverterAnalytics()
        : base(BandForge.GetMetadataFor<BandSGCurrentInverterAnalytics>(),false)
    {
    }

    /// <summary>
    /// Constructor of the SGCurrentInverterAnalytics band using the raw bytes
    /// </summary>
    /// <param name="bytes">Bytes of the band</param>
    public BandSGCurrentInverterAnalytics(byte[] bytes)
        : base(bytes, BandForge.GetMetadataFor<BandSGCurrentInverterAnalytics>())
    {
    }

    /// <summary>
    /// Constructor of the SGCurrentInverterAnalytics band using the raw encoded bytes
    /// </summary>
    /// <param name="encodedBytes">Encoded Bytes of the band</param>
    public BandSGCurrentInverterAnalytics(string encodedBytes)
        : base(encodedBytes, BandForge.GetMetadataFor<BandSGCurrentInverterAnalytics>())
    {
    }

    /// <summary>
    ///   <para>
    /// PV1 maximum current measured for the analytic period
    /// </para>
    /// </summary>
    public Ampere PV1CurrentMax => GetU16<Ampere>(0, Ampere.Centi);

    /// <summary>
    ///   <para>
    /// PV1 minimum current measured for the analytic period
    /// </para>
    /// </summary>
    public Ampere PV1CurrentMin => GetU16<Ampere>(2, Ampere.Centi);

    /// <summary>
    ///   <para>
    /// PV1 average current measured for the analytic period
    /// </para>
    /// </summary>
    public Ampere PV1CurrentAvg => GetU16<Ampere>(4, Ampere.Centi);

    /// <summary>
    ///   <para>
    /// PV2 maximum current measured for the analytic period
    /// </para>
    /// </summary>
    public Ampere PV2CurrentMax => GetU16<Ampere>(6, Ampere.Centi);

    /// <summary>
    ///   <para>
    /// PV2 minimum current measured for the analytic period
    /// </para>
    /// </summary>
    public Ampere PV2CurrentMin => GetU16<Ampere>(8, Ampere.Centi);

    /// <summary>
    ///   <para>
    /// PV2 average current measured for the analytic period
    /// </para>
    /// </summary>
    public Ampere PV2CurrentAvg => GetU16<Ampere>(10, Ampere.Centi);
}
