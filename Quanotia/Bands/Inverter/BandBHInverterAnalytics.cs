using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler;
    [GeneratedCode("Quanotia.Tools.BandGenerator","1.0.0.0")]
    public class BandBHInverterAnalytics : DataBackedBand
    {
        public BandBHInverterAnalytics() : base(BandForge.GetMetadataFor<BandBHInverterAnalytics>(), false)
        { }

        public BandBHInverterAnalytics(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHInverterAnalytics>()) { }

        public BandBHInverterAnalytics(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHInverterAnalytics>()) { }

        public Frequency MaxGridFreqWithin1Min => GetU16(0, Frequency.Centi);

        public Frequency MinGridFreqWithin1Min => GetU16(2, Frequency.Centi); 
        
        public Volt MaxGridVoltageWithin1MinL1 => GetU16(4, Volt.Deci);
        
        public Volt MinGridVoltageWithin1MinL1 => GetU16(6, Volt.Deci);
        
        public Volt MaxGridVoltageWithin1MinL2 => GetU16(8, Volt.Deci);
        
        public Volt MinGridVoltageWithin1MinL2 => GetU16(10, Volt.Deci);
        
        public Volt MaxGridVoltageWithin1MinL3 => GetU16(12, Volt.Deci);
        
        public Volt MinGridVoltageWithin1MinL3 => GetU16(14, Volt.Deci);
        
        public Watt MaxBackupPowerWithin1MinL1 => GetU32(16, Watt.Unit);
        
        public Watt MaxBackupPowerWithin1MinL2 => GetU32(20, Watt.Unit);
        
        public Watt MaxBackupPowerWithin1MinL3 => GetU32(24, Watt.Unit);
        
        public Watt MaxBackupPowerWithin1MinTotal => GetU32(28, Watt.Unit);
        
        public ushort GridHvrtEventTimes => GetU16(32);
        
        public ushort GridLvrtEventTimes => GetU16(34);
        
        public uint InvErrorMsgRecordForEms => GetU32(36);
        
        public uint InvWarningCodeRecordForEms => GetU32(40);
        
        public uint InvCpldWarningRecordForEms => GetU32(44);
    }
}
