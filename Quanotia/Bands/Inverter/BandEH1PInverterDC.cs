namespace Quanotia.Bands.Inverter {
    using System;
    using System.Linq;
    using NodaTime;
    using Quanotia.Extensions;
    using Quanotia.Units;
    using Quanotia.Units.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PInverterDC:DataBackedBand {
        /// <summary>
        /// Constructor to create a band from an existing metadata.
        /// This constructor should not be called from a BandExtender.
        /// </summary>
        public BandEH1PInverterDC():base(Bands.BandForge.GetMetadataFor<BandEH1PInverterDC>(),false) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its binary representation.
        /// </summary>
        /// <param name="bytes">Bytes to materialise the band</param>
        public BandEH1PInverterDC(Byte[] bytes):
                base(bytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterDC>()) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its encoded form.
        /// </summary>
        /// <param name="encodedBytes">Encoded base64 string to materialise the band</param>
        public BandEH1PInverterDC(string encodedBytes):
                base(encodedBytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterDC>()) {
        }

        public Quanotia.Units.Volt Vpv1 {
            get {
                return GetU16<Quanotia.Units.Volt>(0,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Ampere Ipv1 {
            get {
                return GetU16<Quanotia.Units.Ampere>(2,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Volt Vpv2 {
            get {
                return GetU16<Quanotia.Units.Volt>(4,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Ampere Ipv2 {
            get {
                return GetU16<Quanotia.Units.Ampere>(6,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Volt Vpv3 {
            get {
                return GetU16<Quanotia.Units.Volt>(8,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Ampere Ipv3 {
            get {
                return GetU16<Quanotia.Units.Ampere>(10,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Volt Vpv4 {
            get {
                return GetU16<Quanotia.Units.Volt>(12,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Ampere Ipv4 {
            get {
                return GetU16<Quanotia.Units.Ampere>(14,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Watt PpvTotal {
            get {
                return GetU32<Quanotia.Units.Watt>(16,Quanotia.Units.Watt.Unit);
            }
        }
    }
}
