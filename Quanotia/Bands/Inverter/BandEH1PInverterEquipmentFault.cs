namespace Quanotia.Bands.Inverter {
    using System;
    using System.Linq;
    using NodaTime;
    using Quanotia.Extensions;
    using Quanotia.Units;
    using Quanotia.Units.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PInverterEquipmentFault:DataBackedBand {
        /// <summary>
        /// Constructor to create a band from an existing metadata.
        /// This constructor should not be called from a BandExtender.
        /// </summary>
        public BandEH1PInverterEquipmentFault():base(Bands.BandForge.GetMetadataFor<BandEH1PInverterEquipmentFault>(),false) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its binary representation.
        /// </summary>
        /// <param name="bytes">Bytes to materialise the band</param>
        public BandEH1PInverterEquipmentFault(Byte[] bytes):
                base(bytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterEquipmentFault>()) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its encoded form.
        /// </summary>
        /// <param name="encodedBytes">Encoded base64 string to materialise the band</param>
        public BandEH1PInverterEquipmentFault(string encodedBytes):
                base(encodedBytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterEquipmentFault>()) {
        }

        public Quanotia.Contracts.Telemetry.EquipmentClassFaultCode EquipmentClassFault {
            get {
                return (Quanotia.Contracts.Telemetry.EquipmentClassFaultCode)GetU16(0);
            }
        }
    }
}
