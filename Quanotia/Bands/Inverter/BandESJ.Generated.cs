namespace Quanotia.Bands.Inverter
{
    using System;
    using NodaTime;
    using Quanotia.Bands;
    using Quanotia.Public.Metadata;
    using Quanotia.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESJ : Quanotia.Bands.DataBackedBand
    {
        
        public BandESJ() : 
                base(BandForge.GetMetadataFor<BandESJ>(), false)
        {
        }
        
        public BandESJ(byte[] bytes) : 
                base(bytes, BandForge.GetMetadataFor<BandESJ>())
        {
        }
        
        public BandESJ(string encodedBytes) : 
                base(encodedBytes, BandForge.GetMetadataFor<BandESJ>())
        {
        }
        
        public System.UInt16 BMSBattVersion
        {
            get
            {
                return this.GetU16(0);
            }
        }
        
        public System.UInt16 BMSBattStrings
        {
            get
            {
                return this.GetU16(2);
            }
        }
        
        public Quanotia.Units.Volt BMSBattChargeVMax
        {
            get
            {
                return this.GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci);
            }
        }
        
        public Quanotia.Units.Ampere BMSBattChargeIMax
        {
            get
            {
                return this.GetU16<Quanotia.Units.Ampere>(6, Quanotia.Units.Ampere.Unit);
            }
        }
        
        public Quanotia.Units.Volt BMSBattDischargeVMin
        {
            get
            {
                return this.GetU16<Quanotia.Units.Volt>(8, Quanotia.Units.Volt.Deci);
            }
        }
        
        public Quanotia.Units.Ampere BMSBattDischargeIMax
        {
            get
            {
                return this.GetU16<Quanotia.Units.Ampere>(10, Quanotia.Units.Ampere.Unit);
            }
        }
        
        public Quanotia.Units.Volt BMSBattVoltage
        {
            get
            {
                return this.GetU16<Quanotia.Units.Volt>(12, Quanotia.Units.Volt.Deci);
            }
        }
        
        public Quanotia.Units.Ampere BMSBattCurrent
        {
            get
            {
                return this.GetU16<Quanotia.Units.Ampere>(14, Quanotia.Units.Ampere.Deci);
            }
        }
        
        public System.Decimal BMSBattSoC_0to1
        {
            get
            {
                return ((decimal)(GetU16(16)) * 0.001M);
            }
        }
        
        public System.Decimal BMSBattSoH_0to1
        {
            get
            {
                return ((decimal)(GetU16(18)) * 0.001M);
            }
        }
        
        public Quanotia.Units.Celsius BMSBattTemperature
        {
            get
            {
                return this.GetS16<Quanotia.Units.Celsius>(20, Quanotia.Units.Celsius.Deci);
            }
        }
        
        public Quanotia.Contracts.Telemetry.BatteryErrorMasks BMSBattWarningCode
        {
            get
            {
                return ((Quanotia.Contracts.Telemetry.BatteryErrorMasks)((ushort)GetU32(22)));
            }
        }
        
        public Quanotia.Contracts.Telemetry.BatteryErrorMasks BMSBattAlarmCode
        {
            get
            {
                return ((Quanotia.Contracts.Telemetry.BatteryErrorMasks)((ushort)GetU32(26)));
            }
        }
        
        public Quanotia.Contracts.Telemetry.BMSStatusMasks BMSBattStatus
        {
            get
            {
                return ((Quanotia.Contracts.Telemetry.BMSStatusMasks)(GetU16(30)));
            }
        }
    }
}
