using System.CodeDom.Compiler;
using Quanotia.Contracts.Batteries.PylonLV;
using Quanotia.Units;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylon92 : DataBackedBand, IBandPylonPackIndex
    {
        public BandPylon92() : base(BandForge.GetMetadataFor<BandPylon92>(), false)
        {
        }

        public BandPylon92(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylon92>())
        {
        }

        public BandPylon92(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylon92>())
        {
        }

        public byte PackIndexUnadjusted
        {
            get { return GetU8(0); }
        }

        public Volt ChargeVoltageLimit
        {
            get { return GetU16<Volt>(1, Volt.Milli); }
        }

        public Volt DischargeVoltageLimit
        {
            get { return GetU16<Volt>(3, Volt.Milli); }
        }

        public Ampere ChargeCurrentLimit
        {
            get { return GetS16<Ampere>(5, Ampere.Deci); }
        }

        public Ampere DischargeCurrentLimit
        {
            get { return GetS16<Ampere>(7, Ampere.Deci); }
        }

        public PylonChargeStatus ChargeStatus
        {
            get { return (PylonChargeStatus)GetU8(9); }
        }

        public virtual int PackIndex
        {
            get { return PackIndexUnadjusted - 2; }
        }
    }
}
