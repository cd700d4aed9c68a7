namespace Quanotia.Bands.Inverter {
    using System;
    using System.Linq;
    using NodaTime;
    using Quanotia.Extensions;
    using Quanotia.Units;
    using Quanotia.Units.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PInverterACP:DataBackedBand {
        /// <summary>
        /// Constructor to create a band from an existing metadata.
        /// This constructor should not be called from a BandExtender.
        /// </summary>
        public BandEH1PInverterACP():base(Bands.BandForge.GetMetadataFor<BandEH1PInverterACP>(),false) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its binary representation.
        /// </summary>
        /// <param name="bytes">Bytes to materialise the band</param>
        public BandEH1PInverterACP(Byte[] bytes):
                base(bytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterACP>()) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its encoded form.
        /// </summary>
        /// <param name="encodedBytes">Encoded base64 string to materialise the band</param>
        public BandEH1PInverterACP(string encodedBytes):
                base(encodedBytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterACP>()) {
        }

        public Quanotia.Units.Watt GridActivePowerL1 {
            get {
                return GetS16<Quanotia.Units.Watt>(0,Quanotia.Units.Watt.Deca);
            }
        }
        public Quanotia.Units.VoltAmpsReactive GridReactivePowerL1 {
            get {
                return GetS16<Quanotia.Units.VoltAmpsReactive>(2,Quanotia.Units.VoltAmpsReactive.Deca);
            }
        }
        public Quanotia.Units.VoltAmps GridApparentPowerL1 {
            get {
                return GetS16<Quanotia.Units.VoltAmps>(4,Quanotia.Units.VoltAmps.Deca);
            }
        }
        public Quanotia.Units.Watt GridActivePowerL2 {
            get {
                return GetS16<Quanotia.Units.Watt>(6,Quanotia.Units.Watt.Deca);
            }
        }
        public Quanotia.Units.VoltAmpsReactive GridReactivePowerL2 {
            get {
                return GetS16<Quanotia.Units.VoltAmpsReactive>(8,Quanotia.Units.VoltAmpsReactive.Deca);
            }
        }
        public Quanotia.Units.VoltAmps GridApparentPowerL2 {
            get {
                return GetS16<Quanotia.Units.VoltAmps>(10,Quanotia.Units.VoltAmps.Deca);
            }
        }
        public Quanotia.Units.Watt GridActivePowerL3 {
            get {
                return GetS16<Quanotia.Units.Watt>(12,Quanotia.Units.Watt.Deca);
            }
        }
        public Quanotia.Units.VoltAmpsReactive GridReactivePowerL3 {
            get {
                return GetS16<Quanotia.Units.VoltAmpsReactive>(14,Quanotia.Units.VoltAmpsReactive.Deca);
            }
        }
        public Quanotia.Units.VoltAmps GridApparentPowerL3 {
            get {
                return GetS16<Quanotia.Units.VoltAmps>(16,Quanotia.Units.VoltAmps.Deca);
            }
        }
        public Quanotia.Units.Watt BackupActivePowerL1 {
            get {
                return GetS16<Quanotia.Units.Watt>(18,Quanotia.Units.Watt.Deca);
            }
        }
        public Quanotia.Units.VoltAmpsReactive BackupReactivePowerL1 {
            get {
                return GetS16<Quanotia.Units.VoltAmpsReactive>(20,Quanotia.Units.VoltAmpsReactive.Deca);
            }
        }
        public Quanotia.Units.VoltAmps BackupApparentPowerL1 {
            get {
                return GetS16<Quanotia.Units.VoltAmps>(22,Quanotia.Units.VoltAmps.Deca);
            }
        }
        public Quanotia.Units.Watt BackupActivePowerL2 {
            get {
                return GetS16<Quanotia.Units.Watt>(24,Quanotia.Units.Watt.Deca);
            }
        }
        public Quanotia.Units.VoltAmpsReactive BackupReactivePowerL2 {
            get {
                return GetS16<Quanotia.Units.VoltAmpsReactive>(26,Quanotia.Units.VoltAmpsReactive.Deca);
            }
        }
        public Quanotia.Units.VoltAmps BackupApparentPowerL2 {
            get {
                return GetS16<Quanotia.Units.VoltAmps>(28,Quanotia.Units.VoltAmps.Deca);
            }
        }
        public Quanotia.Units.Watt BackupActivePowerL3 {
            get {
                return GetS16<Quanotia.Units.Watt>(30,Quanotia.Units.Watt.Deca);
            }
        }
        public Quanotia.Units.VoltAmpsReactive BackupReactivePowerL3 {
            get {
                return GetS16<Quanotia.Units.VoltAmpsReactive>(32,Quanotia.Units.VoltAmpsReactive.Deca);
            }
        }
        public Quanotia.Units.VoltAmps BackupApparentPowerL3 {
            get {
                return GetS16<Quanotia.Units.VoltAmps>(34,Quanotia.Units.VoltAmps.Deca);
            }
        }
    }
}
