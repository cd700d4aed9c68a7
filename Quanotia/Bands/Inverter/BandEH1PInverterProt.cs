namespace Quanotia.Bands.Inverter {
    using System;
    using System.Linq;
    using NodaTime;
    using Quanotia.Extensions;
    using Quanotia.Units;
    using Quanotia.Units.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PInverterProt:DataBackedBand {
        /// <summary>
        /// Constructor to create a band from an existing metadata.
        /// This constructor should not be called from a BandExtender.
        /// </summary>
        public BandEH1PInverterProt():base(Bands.BandForge.GetMetadataFor<BandEH1PInverterProt>(),false) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its binary representation.
        /// </summary>
        /// <param name="bytes">Bytes to materialise the band</param>
        public BandEH1PInverterProt(Byte[] bytes):
                base(bytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterProt>()) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its encoded form.
        /// </summary>
        /// <param name="encodedBytes">Encoded base64 string to materialise the band</param>
        public BandEH1PInverterProt(string encodedBytes):
                base(encodedBytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterProt>()) {
        }

        public Quanotia.Contracts.Telemetry.AFCIfaultNum AFCIFaultNum {
            get {
                return (Quanotia.Contracts.Telemetry.AFCIfaultNum)GetU16(0);
            }
        }
        public Quanotia.Units.Ampere EffectiveLeakageCurrent {
            get {
                return GetU16<Quanotia.Units.Ampere>(2,Quanotia.Units.Ampere.Unit);
            }
        }
    }
}
