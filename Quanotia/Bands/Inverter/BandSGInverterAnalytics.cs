using System;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter;

/// <summary>
/// Band representing current inverter analytics from SG inverters
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
public class BandSGInverterAnalytics : DataBackedBand
{
    /// <summary>
    /// Default constructor of the SGInverterAnalytics band
    /// </summary>
    public BandSGInverterAnalytics()
        : base(BandForge.GetMetadataFor<BandSGInverterAnalytics>(),false)
    {
    }

    /// <summary>
    /// Constructor of the SGInverterAnalytics band using the raw bytes
    /// </summary>
    /// <param name="bytes">Bytes of the band</param>
    public BandSGInverterAnalytics(byte[] bytes)
        : base(bytes, BandForge.GetMetadataFor<BandSGInverterAnalytics>())
    {
    }

    /// <summary>
    /// Constructor of the SGInverterAnalytics band using the raw encoded bytes
    /// </summary>
    /// <param name="encodedBytes">Encoded Bytes of the band</param>
    public BandSGInverterAnalytics(string encodedBytes)
        : base(encodedBytes, BandForge.GetMetadataFor<BandSGInverterAnalytics>())
    {
    }

    /// <summary>
    ///   <para>
    /// Inverter uptime
    /// </para>
    /// </summary>
    public TimeSpan InverterUptime => GetU32(0, TimeSpan.FromSeconds(1));

    /// <summary>
    ///   <para>
    /// PV1 maximum voltage measured for the analytic period
    /// </para>
    /// </summary>
    public Volt PV1VoltageMax => GetU16<Volt>(4, Volt.Deci);

    /// <summary>
    ///   <para>
    /// PV1 minimum voltage measured for the analytic period
    /// </para>
    /// </summary>
    public Volt PV1VoltageMin => GetU16<Volt>(6, Volt.Deci);

    /// <summary>
    ///   <para>
    /// PV1 average voltage measured for the analytic period
    /// </para>
    /// </summary>
    public Volt PV1VoltageAvg => GetU16<Volt>(8, Volt.Deci);

    /// <summary>
    ///   <para>
    /// PV1 maximum power measured for the analytic period
    /// </para>
    /// </summary>
    public Watt PV1PowerMax => GetU32<Watt>(10, Watt.Deci);

    /// <summary>
    ///   <para>
    /// PV1 minimum power measured for the analytic period
    /// </para>
    /// </summary>
    public Watt PV1PowerMin => GetU32<Watt>(14, Watt.Deci);

    /// <summary>
    ///   <para>
    /// PV1 average power measured for the analytic period
    /// </para>
    /// </summary>
    public Watt PV1PowerAvg => GetU32<Watt>(18, Watt.Deci);

    /// <summary>
    ///   <para>
    /// PV2 maximum voltage measured for the analytic period
    /// </para>
    /// </summary>
    public Volt PV2VoltageMax => GetU16<Volt>(22, Volt.Deci);

    /// <summary>
    ///   <para>
    /// PV2 minimum voltage measured for the analytic period
    /// </para>
    /// </summary>
    public Volt PV2VoltageMin => GetU16<Volt>(24, Volt.Deci);

    /// <summary>
    ///   <para>
    /// PV2 average voltage measured for the analytic period
    /// </para>
    /// </summary>
    public Volt PV2VoltageAvg => GetU16<Volt>(26, Volt.Deci);

    /// <summary>
    ///   <para>
    /// PV2 maximum power measured for the analytic period
    /// </para>
    /// </summary>
    public Watt PV2PowerMax => GetU32<Watt>(28, Watt.Deci);

    /// <summary>
    ///   <para>
    /// PV2 minimum power measured for the analytic period
    /// </para>
    /// </summary>
    public Watt PV2PowerMin => GetU32<Watt>(32, Watt.Deci);

    /// <summary>
    ///   <para>
    /// PV2 average power measured for the analytic period
    /// </para>
    /// </summary>
    public Watt PV2PowerAvg => GetU32<Watt>(36, Watt.Deci);

    /// <summary>
    ///   <para>
    /// Active power maximum measured for the analytic period
    /// </para>
    /// </summary>
    public Watt ActivePowerMax => GetU32<Watt>(40, Watt.Deci);

    /// <summary>
    ///   <para>
    /// Active power minimum measured for the analytic period
    /// </para>
    /// </summary>
    public Watt ActivePowerMin => GetU32<Watt>(44, Watt.Deci);

    /// <summary>
    ///   <para>
    /// Active power average measured for the analytic period
    /// </para>
    /// </summary>
    public Watt ActivePowerAvg => GetU32<Watt>(48, Watt.Deci);

    /// <summary>
    ///   <para>
    /// Reactive power maximum measured for the analytic period
    /// </para>
    /// </summary>
    public VoltAmpsReactive ReactivePowerMax => GetS32<VoltAmpsReactive>(52, VoltAmpsReactive.Deci);

    /// <summary>
    ///   <para>
    /// Reactive power minimum measured for the analytic period
    /// </para>
    /// </summary>
    public VoltAmpsReactive ReactivePowerMin => GetS32<VoltAmpsReactive>(56, VoltAmpsReactive.Deci);

    /// <summary>
    ///   <para>
    /// Reactive power average measured for the analytic period
    /// </para>
    /// </summary>
    public VoltAmpsReactive ReactivePowerAvg => GetS32<VoltAmpsReactive>(60, VoltAmpsReactive.Deci);

    /// <summary>
    ///   <para>
    /// PowerFactor maximum measured for the analytic period
    /// </para>
    /// </summary>
    public decimal PowerFactorMax => (decimal)GetS16(64) * .001m;

    /// <summary>
    ///   <para>
    /// PowerFactor minimum measured for the analytic period
    /// </para>
    /// </summary>
    public decimal PowerFactorMin => (decimal)GetS16(66) * .001m;

    /// <summary>
    ///   <para>
    /// PowerFactor average measured for the analytic period
    /// </para>
    /// </summary>
    public decimal PowerFactorAvg => (decimal)GetS16(68) * .001m;

    /// <summary>
    ///   <para>
    /// PL1 phase load maximum measured for the analytic period
    /// </para>
    /// </summary>
    public Watt PhaseL1LoadMax => GetS32<Watt>(70, Watt.Deci);

    /// <summary>
    ///   <para>
    /// PL1 phase load minimum measured for the analytic period
    /// </para>
    /// </summary>
    public Watt PhaseL1LoadMin => GetS32<Watt>(74, Watt.Deci);

    /// <summary>
    ///   <para>
    /// PL1 phase load average measured for the analytic period
    /// </para>
    /// </summary>
    public Watt PhaseL1LoadAvg => GetS32<Watt>(78, Watt.Deci);

    /// <summary>
    ///   <para>
    /// Grid voltage average measured for the analytic period
    /// </para>
    /// </summary>
    public Volt GridVoltageAverage => GetU16<Volt>(82, Volt.Deci);
}
