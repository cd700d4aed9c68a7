using Quanotia.Contracts.Batteries.PylonLV;
using Quanotia.Units;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandModuleChargeManagement : DataBackedBand
    {
        public BandModuleChargeManagement() : base(BandForge.GetMetadataFor<BandModuleChargeManagement>(), false)
        {
        }
        public BandModuleChargeManagement(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandModuleChargeManagement>())
        {
        }
        public BandModuleChargeManagement(string encodedBytes) : 
            base(encodedBytes, BandForge.GetMetadataFor<BandModuleChargeManagement>())
        {
        }
        public byte CommandValue92 => GetU8(0);
        public Volt ModuleChargeVoltageLimit => this.GetU16<Volt>(1, Volt.Milli);
        public Volt ModuleDischargeVoltageLimit => this.GetU16<Volt>(3, Volt.Milli);
        public Ampere ModuleChargeCurrentLimit => this.GetU16<Ampere>(5, Ampere.Deci);
        public Ampere ModuleDischargeCurrentLimit =>this.GetS16<Ampere>(7, Ampere.Deci);
        public PylonChargeStatus ModuleChargeDischargeStatus => (PylonChargeStatus)GetU8(9);
    }
}
