using Quanotia.Units;

namespace Quanotia.Bands.Batteries
{
    #region Voltages
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVP1ModuleVoltage : DataBackedBand
    {
        /// <summary>
        /// Initialises a band to be created or updated
        /// </summary>
        public BandHVP1ModuleVoltage() : base(BandForge.GetMetadataFor<BandHVP1ModuleVoltage>(), false) { }

        /// <summary>
        /// Initialises a band from a specified source (which may be updated)
        /// </summary>
        public BandHVP1ModuleVoltage(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandHVP1ModuleVoltage>()) { }

        /// <summary>
        /// Initialises a band from an encoded string source (which may be updated)
        /// </summary>
        public BandHVP1ModuleVoltage(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandHVP1ModuleVoltage>()) { }

        /// <summary>
        /// Voltage of Module Number 00
        /// </summary>
        public Volt VoltageOfModuleNumber00
        {
            get => GetU16<Volt>(0, Volt.Centi);
        }
        /// <summary>
        /// Voltage of Module Number 01
        /// </summary>
        public Volt VoltageOfModuleNumber01
        {
            get => GetU16<Volt>(2, Volt.Centi);
        }
        /// <summary>
        /// Voltage of Module Number 02
        /// </summary>
        public Volt VoltageOfModuleNumber02
        {
            get => GetU16<Volt>(4, Volt.Centi);
        }
        /// <summary>
        /// Voltage of Module Number 03
        /// </summary>
        public Volt VoltageOfModuleNumber03
        {
            get => GetU16<Volt>(6, Volt.Centi);
        }
        /// <summary>
        /// Voltage of Module Number 04
        /// </summary>
        public Volt VoltageOfModuleNumber04
        {
            get => GetU16<Volt>(8, Volt.Centi);
        }
        /// <summary>
        /// Voltage of Module Number 05
        /// </summary>
        public Volt VoltageOfModuleNumber05
        {
            get => GetU16<Volt>(10, Volt.Centi);
        }
        /// <summary>
        /// Voltage of Module Number 06
        /// </summary>
        public Volt VoltageOfModuleNumber06
        {
            get => GetU16<Volt>(12, Volt.Centi);
        }
        /// <summary>
        /// Voltage of Module Number 07
        /// </summary>
        public Volt VoltageOfModuleNumber07
        {
            get => GetU16<Volt>(14, Volt.Centi);
        }
    }

    #endregion


    #region Temperatures
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVP1ModuleTemperature : DataBackedBand
    {
        /// <summary>
        /// Initialises a band to be created or updated
        /// </summary>
        public BandHVP1ModuleTemperature() : base(BandForge.GetMetadataFor<BandHVP1ModuleTemperature>(), false) { }

        /// <summary>
        /// Initialises a band from a specified source (which may be updated)
        /// </summary>
        public BandHVP1ModuleTemperature(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandHVP1ModuleTemperature>()) { }

        /// <summary>
        /// Initialises a band from an encoded string source (which may be updated)
        /// </summary>
        public BandHVP1ModuleTemperature(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandHVP1ModuleTemperature>()) { }

        /// <summary>
        /// Temperature of Module Number 00
        /// </summary>
        public Celsius TemperatureOfModuleNumber00
        {
            get => GetS16<Celsius>(0, Celsius.Deci);
        }
        /// <summary>
        /// Temperature of Module Number 01
        /// </summary>
        public Celsius TemperatureOfModuleNumber01
        {
            get => GetS16<Celsius>(2, Celsius.Deci);
        }
        /// <summary>
        /// Temperature of Module Number 02
        /// </summary>
        public Celsius TemperatureOfModuleNumber02
        {
            get => GetS16<Celsius>(4, Celsius.Deci);
        }
        /// <summary>
        /// Temperature of Module Number 03
        /// </summary>
        public Celsius TemperatureOfModuleNumber03
        {
            get => GetS16<Celsius>(6, Celsius.Deci);
        }
        /// <summary>
        /// Temperature of Module Number 04
        /// </summary>
        public Celsius TemperatureOfModuleNumber04
        {
            get => GetS16<Celsius>(8, Celsius.Deci);
        }
        /// <summary>
        /// Temperature of Module Number 05
        /// </summary>
        public Celsius TemperatureOfModuleNumber05
        {
            get => GetS16<Celsius>(10, Celsius.Deci);
        }
        /// <summary>
        /// Temperature of Module Number 06
        /// </summary>
        public Celsius TemperatureOfModuleNumber06
        {
            get => GetS16<Celsius>(12, Celsius.Deci);
        }
        /// <summary>
        /// Temperature of Module Number 07
        /// </summary>
        public Celsius TemperatureOfModuleNumber07
        {
            get => GetS16<Celsius>(14, Celsius.Deci);
        }
    }

    #endregion
}
