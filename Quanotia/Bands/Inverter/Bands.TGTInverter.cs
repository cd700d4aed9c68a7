using System;
using System.Linq;
using NodaTime;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Generated with Quanotia.Tools.BandGenerator from Inverter Analytics 3 v1.1
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandTGTInverterAnalytics : DataBackedBand
    {
        /// <summary>
        /// Instantiate an empty band
        /// </summary>
        public BandTGTInverterAnalytics()
            : base(BandForge.GetMetadataFor<BandTGTInverterAnalytics>(), false)
        {
        }

        /// <summary>
        /// Instantiate a band from raw bytes
        /// </summary>
        public BandTGTInverterAnalytics(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandTGTInverterAnalytics>())
        {
        }

        /// <summary>
        /// Instantiate a band from encoded bytes
        /// </summary>
        public BandTGTInverterAnalytics(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandTGTInverterAnalytics>())
        {
        }
    
        /// <inheritdoc cref="System.TimeSpan"/>
        public System.TimeSpan InverterUptime => GetU32(0, System.TimeSpan.FromSeconds(1)); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt PV1VoltageMax => GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt PV1VoltageMin => GetU16<Quanotia.Units.Volt>(6, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt PV1VoltageAvg => GetU16<Quanotia.Units.Volt>(8, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PV1PowerMax => GetU32<Quanotia.Units.Watt>(10, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PV1PowerMin => GetU32<Quanotia.Units.Watt>(14, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PV1PowerAvg => GetU32<Quanotia.Units.Watt>(18, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt PV2VoltageMax => GetU16<Quanotia.Units.Volt>(22, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt PV2VoltageMin => GetU16<Quanotia.Units.Volt>(24, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt PV2VoltageAvg => GetU16<Quanotia.Units.Volt>(26, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PV2PowerMax => GetU32<Quanotia.Units.Watt>(28, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PV2PowerMin => GetU32<Quanotia.Units.Watt>(32, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PV2PowerAvg => GetU32<Quanotia.Units.Watt>(36, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerMax => GetU32<Quanotia.Units.Watt>(40, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerMin => GetU32<Quanotia.Units.Watt>(44, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt ActivePowerAvg => GetU32<Quanotia.Units.Watt>(48, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerMax => GetS32<Quanotia.Units.VoltAmpsReactive>(52, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerMin => GetS32<Quanotia.Units.VoltAmpsReactive>(56, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.VoltAmpsReactive"/>
        public Quanotia.Units.VoltAmpsReactive ReactivePowerAvg => GetS32<Quanotia.Units.VoltAmpsReactive>(60, Quanotia.Units.VoltAmpsReactive.Deci); 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorMax => GetS16(64) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorMin => GetS16(66) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Contracts.Telemetry.Enums.PowerFactor"/>
        public decimal PowerFactorAvg => GetS16(68) * 0.001m; 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PhaseL1LoadMax => GetS32<Quanotia.Units.Watt>(70, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PhaseL1LoadMin => GetS32<Quanotia.Units.Watt>(74, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PhaseL1LoadAvg => GetS32<Quanotia.Units.Watt>(78, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Volt"/>
        public Quanotia.Units.Volt GridVoltageAverage => GetU16<Quanotia.Units.Volt>(82, Quanotia.Units.Volt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere PV1CurrentMax => GetU16<Quanotia.Units.Ampere>(84, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere PV1CurrentMin => GetU16<Quanotia.Units.Ampere>(86, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere PV1CurrentAvg => GetU16<Quanotia.Units.Ampere>(88, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere PV2CurrentMax => GetU16<Quanotia.Units.Ampere>(90, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere PV2CurrentMin => GetU16<Quanotia.Units.Ampere>(92, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Ampere"/>
        public Quanotia.Units.Ampere PV2CurrentAvg => GetU16<Quanotia.Units.Ampere>(94, Quanotia.Units.Ampere.Centi); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PhaseL2LoadMax => GetS32<Quanotia.Units.Watt>(96, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PhaseL2LoadMin => GetS32<Quanotia.Units.Watt>(100, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PhaseL2LoadAvg => GetS32<Quanotia.Units.Watt>(104, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PhaseL3LoadMax => GetS32<Quanotia.Units.Watt>(108, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PhaseL3LoadMin => GetS32<Quanotia.Units.Watt>(112, Quanotia.Units.Watt.Deci); 
    
        /// <inheritdoc cref="Quanotia.Units.Watt"/>
        public Quanotia.Units.Watt PhaseL3LoadAvg => GetS32<Quanotia.Units.Watt>(116, Quanotia.Units.Watt.Deci); 
    }
}
