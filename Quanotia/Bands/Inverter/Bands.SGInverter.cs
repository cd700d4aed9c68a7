using System.Linq;
using NodaTime;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Generated with Quanotia.Tools.BandGenerator from Three Phase Meter Information 1 v1.0
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandSGMeterInformation3P : DataBackedBand
    {
        /// <summary>
        /// Instantiate an empty band
        /// </summary>
        public BandSGMeterInformation3P()
            : base(BandForge.GetMetadataFor<BandSGMeterInformation3P>(), false)
        {
        }

        /// <summary>
        /// Instantiate a band from raw bytes
        /// </summary>
        public BandSGMeterInformation3P(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandSGMeterInformation3P>())
        {
        }

        /// <summary>
        /// Instantiate a band from encoded bytes
        /// </summary>
        public BandSGMeterInformation3P(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandSGMeterInformation3P>())
        {
        }
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL2L3 => GetU16<Quanotia.Units.Volt>(0, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL1L3 => GetU16<Quanotia.Units.Volt>(2, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL3 => GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL3 => GetS16<Quanotia.Units.Ampere>(6, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL3 => GetS16(8) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL3 => GetS16<Quanotia.Units.Watt>(10, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL3 => GetU16<Quanotia.Units.VoltAmps>(12, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt TotalActivePower => GetS16<Quanotia.Units.Watt>(14, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps TotalApparentPower => GetU16<Quanotia.Units.VoltAmps>(16, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Ohm"/>
        public Quanotia.Units.Ohm ImpedanceL3 => GetU16<Quanotia.Units.Ohm>(18, Quanotia.Units.Ohm.Centi); 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.VoltageHarmonics"/>
        public decimal TotalHarmonicDistortionVoltageL3 => GetU16(20) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.VoltageHarmonics"/>
        public decimal ThirdHarmonicVoltageL3 => GetU16(22) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.VoltageHarmonics"/>
        public decimal FifthHarmonicVoltageL3 => GetU16(24) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.VoltageHarmonics"/>
        public decimal SeventhHarmonicVoltageL3 => GetU16(26) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.CurrentHarmonics"/>
        public decimal TotalHarmonicDistortionCurrentL3 => GetU16(28) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL3Max => GetU16<Quanotia.Units.Volt>(30, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL3Min => GetU16<Quanotia.Units.Volt>(32, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL3Avg => GetU16<Quanotia.Units.Volt>(34, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL3Max => GetS16<Quanotia.Units.Ampere>(36, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL3Min => GetS16<Quanotia.Units.Ampere>(38, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL3Avg => GetS16<Quanotia.Units.Ampere>(40, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL3Max => GetS16<Quanotia.Units.Watt>(42, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL3Min => GetS16<Quanotia.Units.Watt>(44, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL3Avg => GetS16<Quanotia.Units.Watt>(46, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL3Max => GetU16<Quanotia.Units.VoltAmps>(48, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL3Min => GetU16<Quanotia.Units.VoltAmps>(50, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL3Avg => GetU16<Quanotia.Units.VoltAmps>(52, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL3Max => GetS16(54) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL3Min => GetS16(56) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL3Avg => GetS16(58) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Units.WattHour"/>
        public Quanotia.Units.WattHour ActiveEnergySellL3 => GetU32<Quanotia.Units.WattHour>(60, Quanotia.Units.WattHour.Unit); 
    
        /// <inheritdoc cref="Quanotia.Units.WattHour"/>
        public Quanotia.Units.WattHour ActiveEnergyBuyL3 => GetU32<Quanotia.Units.WattHour>(64, Quanotia.Units.WattHour.Unit); 
    
        /// <inheritdoc cref="Quanotia.Units.WattHour"/>
        public Quanotia.Units.WattHour ImportActiveEnergyTotal => GetU32<Quanotia.Units.WattHour>(68, Quanotia.Units.WattHour.Unit); 
    
        /// <inheritdoc cref="Quanotia.Units.WattHour"/>
        public Quanotia.Units.WattHour ExportActiveEnergyTotal => GetU32<Quanotia.Units.WattHour>(72, Quanotia.Units.WattHour.Unit); 


	
    }

    /// <summary>
    /// Generated with Quanotia.Tools.BandGenerator from SG Meter Status v1.0
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandSGMeterStatus : DataBackedBand
    {
        /// <summary>
        /// Instantiate an empty band
        /// </summary>
        public BandSGMeterStatus()
            : base(BandForge.GetMetadataFor<BandSGMeterStatus>(), false)
        {
        }

        /// <summary>
        /// Instantiate a band from raw bytes
        /// </summary>
        public BandSGMeterStatus(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandSGMeterStatus>())
        {
        }

        /// <summary>
        /// Instantiate a band from encoded bytes
        /// </summary>
        public BandSGMeterStatus(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandSGMeterStatus>())
        {
        }
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.SGMeterStatus"/>
        public Quanotia.Contracts.Telemetry.SGMeterStatus MeterStatus => (Quanotia.Contracts.Telemetry.SGMeterStatus)GetU16(0); 
    
        /// <summary>
        /// This field was [not mapped]
        /// </summary>
        public bool Relay1Command => GetBool<int>(GetU16(2), 1, 0, false); 


	
    }

    /// <summary>
    /// Generated with Quanotia.Tools.BandGenerator from SG Ongrid Meter Phase L1 - Windowed v1.0
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandSGMeterWindowed3P : DataBackedBand
    {
        /// <summary>
        /// Instantiate an empty band
        /// </summary>
        public BandSGMeterWindowed3P()
            : base(BandForge.GetMetadataFor<BandSGMeterWindowed3P>(), false)
        {
        }

        /// <summary>
        /// Instantiate a band from raw bytes
        /// </summary>
        public BandSGMeterWindowed3P(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandSGMeterWindowed3P>())
        {
        }

        /// <summary>
        /// Instantiate a band from encoded bytes
        /// </summary>
        public BandSGMeterWindowed3P(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandSGMeterWindowed3P>())
        {
        }
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL1Max => GetU16<Quanotia.Units.Volt>(0, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL1Min => GetU16<Quanotia.Units.Volt>(2, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL1Avg => GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL1Max => GetS32<Quanotia.Units.Ampere>(6, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL1Min => GetS32<Quanotia.Units.Ampere>(10, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL1Avg => GetS32<Quanotia.Units.Ampere>(14, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL1Max => GetS16(18) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL1Min => GetS16(20) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL1Avg => GetS16(22) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL1Max => GetS32<Quanotia.Units.Watt>(24, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL1Min => GetS32<Quanotia.Units.Watt>(28, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL1Avg => GetS32<Quanotia.Units.Watt>(32, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL1Max => GetU32<Quanotia.Units.VoltAmps>(36, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL1Min => GetU32<Quanotia.Units.VoltAmps>(40, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL1Avg => GetU32<Quanotia.Units.VoltAmps>(44, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL1Max => GetS32<Quanotia.Units.VoltAmpsReactive>(48, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL1Min => GetS32<Quanotia.Units.VoltAmpsReactive>(52, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL1Avg => GetS32<Quanotia.Units.VoltAmpsReactive>(56, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL2Max => GetU16<Quanotia.Units.Volt>(60, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL2Min => GetU16<Quanotia.Units.Volt>(62, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL2Avg => GetU16<Quanotia.Units.Volt>(64, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL2Max => GetS32<Quanotia.Units.Ampere>(66, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL2Min => GetS32<Quanotia.Units.Ampere>(70, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL2Avg => GetS32<Quanotia.Units.Ampere>(74, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL2Max => GetS16(78) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL2Min => GetS16(80) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL2Avg => GetS16(82) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL2Max => GetS32<Quanotia.Units.Watt>(84, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL2Min => GetS32<Quanotia.Units.Watt>(88, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL2Avg => GetS32<Quanotia.Units.Watt>(92, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL2Max => GetU32<Quanotia.Units.VoltAmps>(96, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL2Min => GetU32<Quanotia.Units.VoltAmps>(100, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL2Avg => GetU32<Quanotia.Units.VoltAmps>(104, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL2Max => GetS32<Quanotia.Units.VoltAmpsReactive>(108, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL2Min => GetS32<Quanotia.Units.VoltAmpsReactive>(112, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL2Avg => GetS32<Quanotia.Units.VoltAmpsReactive>(116, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL3Max => GetU16<Quanotia.Units.Volt>(120, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL3Min => GetU16<Quanotia.Units.Volt>(122, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt VoltageL3Avg => GetU16<Quanotia.Units.Volt>(124, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL3Max => GetS32<Quanotia.Units.Ampere>(126, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL3Min => GetS32<Quanotia.Units.Ampere>(130, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere CurrentL3Avg => GetS32<Quanotia.Units.Ampere>(134, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL3Max => GetS16(138) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL3Min => GetS16(140) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorL3Avg => GetS16(142) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL3Max => GetS32<Quanotia.Units.Watt>(144, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL3Min => GetS32<Quanotia.Units.Watt>(148, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerL3Avg => GetS32<Quanotia.Units.Watt>(152, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL3Max => GetU32<Quanotia.Units.VoltAmps>(156, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL3Min => GetU32<Quanotia.Units.VoltAmps>(160, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmps"/>
        public Quanotia.Units.VoltAmps ApparentPowerL3Avg => GetU32<Quanotia.Units.VoltAmps>(164, Quanotia.Units.VoltAmps.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL3Max => GetS32<Quanotia.Units.VoltAmpsReactive>(168, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL3Min => GetS32<Quanotia.Units.VoltAmpsReactive>(172, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL3Avg => GetS32<Quanotia.Units.VoltAmpsReactive>(176, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Frequency"/>
        public Quanotia.Units.Frequency FrequencyL1Max => GetU16<Quanotia.Units.Frequency>(180, Quanotia.Units.Frequency.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Frequency"/>
        public Quanotia.Units.Frequency FrequencyL1Min => GetU16<Quanotia.Units.Frequency>(182, Quanotia.Units.Frequency.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Frequency"/>
        public Quanotia.Units.Frequency FrequencyL1Avg => GetU16<Quanotia.Units.Frequency>(184, Quanotia.Units.Frequency.Centi); 
    
        /// <inheritdoc cref="decimal"/>
        public decimal TotalHarmonicDistortionVoltageL1 => GetU16(186) * 0.001m; 
    
        /// <inheritdoc cref="decimal"/>
        public decimal TotalHarmonicDistortionVoltageL2 => GetU16(188) * 0.001m; 
    
        /// <inheritdoc cref="decimal"/>
        public decimal TotalHarmonicDistortionVoltageL3 => GetU16(190) * 0.001m; 


	
    }
}
