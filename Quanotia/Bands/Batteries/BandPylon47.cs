using System.CodeDom.Compiler;
using Quanotia.Contracts.Batteries.PylonLV;
using Quanotia.Units;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylon47 : DataBackedBand
    {
        public BandPylon47() : base(BandForge.GetMetadataFor<BandPylon47>(), false)
        {
        }

        public BandPylon47(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylon47>())
        {
        }

        public BandPylon47(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylon47>())
        {
        }

        public PylonInfoFlagState Status
        {
            get { return (PylonInfoFlagState)GetU8(0); }
        }

        public Volt CellUpperVoltageLimit
        {
            get { return GetU16<Volt>(1, Volt.Milli); }
        }

        public Volt CellLowerVoltageLimit
        {
            get { return GetU16<Volt>(3, Volt.Milli); }
        }

        public Volt CellUnderVoltageLimit
        {
            get { return GetU16<Volt>(5, Volt.Milli); }
        }

        public Kelvin ChargeUpperTempLimit
        {
            get { return GetU16<Kelvin>(7, Kelvin.Deci); }
        }

        public Kelvin ChargeLowerTempLimit
        {
            get { return GetU16<Kelvin>(9, Kelvin.Deci); }
        }

        public Ampere ChargeCurrentLimit
        {
            get { return GetS16<Ampere>(11, Ampere.Deci); }
        }

        public Volt PackUpperVoltageLimit
        {
            get { return GetU16<Volt>(13, Volt.Milli); }
        }

        public Volt PackLowerVoltageLimit
        {
            get { return GetU16<Volt>(15, Volt.Milli); }
        }

        public Volt PackUnderVoltageLimit
        {
            get { return GetU16<Volt>(17, Volt.Milli); }
        }

        public Kelvin DischargeUpperTempLimit
        {
            get { return GetU16<Kelvin>(19, Kelvin.Deci); }
        }

        public Kelvin DischargeLowerTempLimit
        {
            get { return GetU16<Kelvin>(21, Kelvin.Deci); }
        }

        public Ampere DischargeCurrentLimit
        {
            get { return GetS16<Ampere>(23, Ampere.Deci); }
        }
    }
}
