namespace Quanotia.Bands.Inverter {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESGRtcClock : DataBackedBand {
        public BandESGRtcClock() : base(BandForge.GetMetadataFor<BandESGRtcClock>(), false) {}
        public BandESGRtcClock(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESGRtcClock>()) {}
        public BandESGRtcClock(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESGRtcClock>()) {}

        public ushort InverterTimeLocalYM { get { var value = GetU16(0); return value;  } }
        public ushort InverterTimeLocalDH { get { var value = GetU16(2); return value;  } }
        public ushort InverterTimeLocalMS { get { var value = GetU16(4); return value;  } }
        public System.DateTime InverterTimeUtc { get { var value = GetDateTime(0); return value;  } }
    }
}
