using System;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    // GENERATED EXCLUSIVELY BY THE QUANOTIA BAND GENERATOR
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESInverterAnalytics : DataBackedBand
    {
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESInverterAnalytics() : 
            base(BandForge.GetMetadataFor<BandESInverterAnalytics>(), false)
        {
                
            }
            
        /// <summary>
        /// Generated constructor
        /// </summary>
        /// <param name="bytes"></param>
        public BandESInverterAnalytics(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandESInverterAnalytics>())
        {
                
        }
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESInverterAnalytics(string encodedBytes) :
            base(encodedBytes, BandForge.GetMetadataFor<BandESInverterAnalytics>())
        {
                
        }

        /// <summary>
        /// Generated Parameter 'MaxGridFreqWithin1Min'
        /// </summary>
        public Frequency MaxGridFreqWithin1Min { get { return GetU16<Frequency>(0, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'MinGridFreqWithin1Min'
        /// </summary>
        public Frequency MinGridFreqWithin1Min { get { return GetU16<Frequency>(2, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'MaxGridVoltageWithin1MinL1'
        /// </summary>
        public Volt MaxGridVoltageWithin1MinL1 { get { return GetU16<Volt>(4, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'MinGridVoltageWithin1MinL1'
        /// </summary>
        public Volt MinGridVoltageWithin1MinL1 { get { return GetU16<Volt>(6, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'MaxGridVoltageWithin1MinL2'
        /// </summary>
        public Volt MaxGridVoltageWithin1MinL2 { get { return GetU16<Volt>(8, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'MinGridVoltageWithin1MinL2'
        /// </summary>
        public Volt MinGridVoltageWithin1MinL2 { get { return GetU16<Volt>(10, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'MaxGridVoltageWithin1MinL3'
        /// </summary>
        public Volt MaxGridVoltageWithin1MinL3 { get { return GetU16<Volt>(12, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'MinGridVoltageWithin1MinL3'
        /// </summary>
        public Volt MinGridVoltageWithin1MinL3 { get { return GetU16<Volt>(14, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'MaxBackupPowerWithin1MinL1'
        /// </summary>
        public Watt MaxBackupPowerWithin1MinL1 { get { return GetU32<Watt>(16, Watt.Unit); } }

        /// <summary>
        /// Generated Parameter 'MaxBackupPowerWithin1MinL2'
        /// </summary>
        public Watt MaxBackupPowerWithin1MinL2 { get { return GetU32<Watt>(20, Watt.Unit); } }

        /// <summary>
        /// Generated Parameter 'MaxBackupPowerWithin1MinL3'
        /// </summary>
        public Watt MaxBackupPowerWithin1MinL3 { get { return GetU32<Watt>(24, Watt.Unit); } }

        /// <summary>
        /// Generated Parameter 'MaxBackupPowerWithin1MinTotal'
        /// </summary>
        public Watt MaxBackupPowerWithin1MinTotal { get { return GetU32<Watt>(28, Watt.Unit); } }

        /// <summary>
        /// Generated Parameter 'GridHvrtEventTimes'
        /// </summary>
        public UInt16 GridHvrtEventTimes { get { return GetU16(32); } }

        /// <summary>
        /// Generated Parameter 'GridLvrtEventTimes'
        /// </summary>
        public UInt16 GridLvrtEventTimes { get { return GetU16(34); } }

        /// <summary>
        /// Generated Parameter 'InvErrorMsgRecordForEms'
        /// </summary>
        public UInt32 InvErrorMsgRecordForEms { get { return GetU32(36); } }

        /// <summary>
        /// Generated Parameter 'InvWarningCodeRecordForEms'
        /// </summary>
        public UInt32 InvWarningCodeRecordForEms { get { return GetU32(40); } }

        /// <summary>
        /// Generated Parameter 'InvCpldWarningRecordForEms'
        /// </summary>
        public UInt32 InvCpldWarningRecordForEms { get { return GetU32(44); } }

    }
}
