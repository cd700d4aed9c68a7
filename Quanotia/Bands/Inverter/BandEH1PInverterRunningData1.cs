namespace Quanotia.Bands.Inverter {
    using System;
    using System.Linq;
    using NodaTime;
    using Quanotia.Extensions;
    using Quanotia.Units;
    using Quanotia.Units.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PInverterRunningData1:DataBackedBand {
        /// <summary>
        /// Constructor to create a band from an existing metadata.
        /// This constructor should not be called from a BandExtender.
        /// </summary>
        public BandEH1PInverterRunningData1():base(Bands.BandForge.GetMetadataFor<BandEH1PInverterRunningData1>(),false) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its binary representation.
        /// </summary>
        /// <param name="bytes">Bytes to materialise the band</param>
        public BandEH1PInverterRunningData1(Byte[] bytes):
                base(bytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterRunningData1>()) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its encoded form.
        /// </summary>
        /// <param name="encodedBytes">Encoded base64 string to materialise the band</param>
        public BandEH1PInverterRunningData1(string encodedBytes):
                base(encodedBytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterRunningData1>()) {
        }

        public System.DateTime RTCTime {
            get {
                return GetDateTime6BytesSolis(0);
            }
        }
        public System.UInt16 Reserved0x8104 {
            get {
                return GetU16(12);
            }
        }
        public Quanotia.Units.WattHour EPVTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(14,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EPVMonth {
            get {
                return GetU32<Quanotia.Units.WattHour>(18,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EPVLastMonth {
            get {
                return GetU32<Quanotia.Units.WattHour>(22,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EPVDay {
            get {
                return GetU16<Quanotia.Units.WattHour>(26,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour EPVYesterday {
            get {
                return GetU16<Quanotia.Units.WattHour>(28,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour EPVYear {
            get {
                return GetU32<Quanotia.Units.WattHour>(30,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EPVLastYear {
            get {
                return GetU32<Quanotia.Units.WattHour>(34,Quanotia.Units.WattHour.Kilo);
            }
        }
        public System.UInt32 Reserved0x8111 {
            get {
                return GetU32(38);
            }
        }
        public System.UInt16 Reserved0x8113 {
            get {
                return GetU16(42);
            }
        }
        public Quanotia.Units.Volt GroundVoltage {
            get {
                return GetU16<Quanotia.Units.Volt>(44,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Volt BMSBatteryVoltageHighByte {
            get {
                return GetU16<Quanotia.Units.Volt>(46,Quanotia.Units.Volt.Centi);
            }
        }
        public Quanotia.Units.Celsius TempMOSFET {
            get {
                return GetS16<Quanotia.Units.Celsius>(48,Quanotia.Units.Celsius.Deci);
            }
        }
    }
}
