namespace Quanotia.Bands.Inverter {
    using System;
    using System.Linq;
    using NodaTime;
    using Quanotia.Extensions;
    using Quanotia.Units;
    using Quanotia.Units.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PInverterLoadEnergy:DataBackedBand {
        /// <summary>
        /// Constructor to create a band from an existing metadata.
        /// This constructor should not be called from a BandExtender.
        /// </summary>
        public BandEH1PInverterLoadEnergy():base(Bands.BandForge.GetMetadataFor<BandEH1PInverterLoadEnergy>(),false) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its binary representation.
        /// </summary>
        /// <param name="bytes">Bytes to materialise the band</param>
        public BandEH1PInverterLoadEnergy(Byte[] bytes):
                base(bytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterLoadEnergy>()) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its encoded form.
        /// </summary>
        /// <param name="encodedBytes">Encoded base64 string to materialise the band</param>
        public BandEH1PInverterLoadEnergy(string encodedBytes):
                base(encodedBytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterLoadEnergy>()) {
        }

        public Quanotia.Units.WattHour ACLoadEnergyTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(0,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour ACLoadEnergyYear {
            get {
                return GetU32<Quanotia.Units.WattHour>(4,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour ACLoadEnergyMonth {
            get {
                return GetU32<Quanotia.Units.WattHour>(8,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour ACLoadEnergyDay {
            get {
                return GetU16<Quanotia.Units.WattHour>(12,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour ACLoadEnergyYesterday {
            get {
                return GetU16<Quanotia.Units.WattHour>(14,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour BackupLoadEnergyTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(20,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour BackupLoadEnergyYear {
            get {
                return GetU32<Quanotia.Units.WattHour>(24,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour BackupLoadEnergyMonth {
            get {
                return GetU32<Quanotia.Units.WattHour>(28,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour BackupLoadEnergyDay {
            get {
                return GetU16<Quanotia.Units.WattHour>(32,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour BackupLoadEnergyYesterday {
            get {
                return GetU16<Quanotia.Units.WattHour>(34,Quanotia.Units.WattHour.Hecto);
            }
        }
    }
}
