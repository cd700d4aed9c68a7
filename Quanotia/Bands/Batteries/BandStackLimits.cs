using Quanotia.Contracts.Batteries.PylonLV;
using Quanotia.Units;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandStackLimits : DataBackedBand
    {
        public BandStackLimits() : base(BandForge.GetMetadataFor<BandStackLimits>(), false)
        {
        }
        public BandStackLimits(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandStackLimits>())
        {
        }
        public BandStackLimits(string encodedBytes) : 
            base(encodedBytes, BandForge.GetMetadataFor<BandStackLimits>())
        {
        }
        public Volt StackChargeVoltageLimit => this.GetU16<Volt>(0, Volt.Milli);
        public Volt StackDischargeVoltageLimit =>this.GetU16<Volt>(2, Volt.Milli);
        public Ampere StackChargeCurrentLimit =>this.GetU16<Ampere>(4, Ampere.Deci);
        public Ampere StackDischargeCurrentLimit =>this.GetS16<Ampere>(6, Ampere.Deci);
        public PylonChargeStatus StackChargeDischargeStatus => (PylonChargeStatus)GetU8(8);
    }
}
