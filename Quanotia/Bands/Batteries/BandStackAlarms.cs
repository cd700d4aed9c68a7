using Quanotia.Contracts.Batteries.PylonUS;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandStackAlarms : DataBackedBand
    {
        public BandStackAlarms() : base(BandForge.GetMetadataFor<BandStackAlarms>(), false)
        {
        }
        public BandStackAlarms(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandStackAlarms>())
        {
        }
        public BandStackAlarms(string encodedBytes) : 
            base(encodedBytes, BandForge.GetMetadataFor<BandStackAlarms>())
        {
        }
        public PylonUSAlarm1 Alarm1 => (PylonUSAlarm1)GetU8(0);
        public PylonUSAlarm2 Alarm2 => (PylonUSAlarm2)GetU8(1);
        public PylonUSProtect1 Protect1 => (PylonUSProtect1)GetU8(2);
        public PylonUSProtect2 Protect2 => (PylonUSProtect2)GetU8(3);
    }
}
