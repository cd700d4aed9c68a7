using Quanotia.Contracts.Telemetry;

namespace Quanotia.Bands.Inverter
{
    //<summary>
    // BSD-HighMeter3.0 (BAC) - High speed band
    //</summary>
    public interface IBandETC : IBand
    {
        ushort CommunicationsMode { get; }

        // Total purchased energy     
        Units.WattHour ETotalBuy { get; }

        // Total sold energy     
        Units.WattHour ETotalSell { get; }

        // AC frequency - Hz 
        Units.Frequency Frequency { get; }

        // Manufacturer Code 
        ushort ManufacturerCode { get; }

        // Phase A: IEC 62053-24 Timing verification test result
        MeterConnectStatus MeterConnectStatusL1 { get; }

        // Phase B: IEC 62053-24 Timing verification test result
        MeterConnectStatus MeterConnectStatusL2 { get; }

        // Phase C: IEC 62053-24 Timing verification test result 
        MeterConnectStatus MeterConnectStatusL3 { get; }

        // metering chip software version for communication
        ushort MeterSoftwareVersion { get; }

        // Meter Status
        bool MeterStatus { get; }

        // Meter Programming Mode
        MeterType MeterType { get; }

        // Phase A–Active Power –: 32 bit of the read value of the actual active power of the grid at a given time
        Units.Watt MTActivePowerL1 { get; }

        // Phase A–Active Power unused–: 32 bit of the read value of the actual active power of the grid at a given time 
        Units.Watt MTActivePowerL1Unused { get; }

        // Phase B–Active Power –: 32 bit of the read value of the actual active power of the grid at a given time 
        Units.Watt MTActivePowerL2 { get; }

        // Phase B–Active Power unused–: 32 bit of the read value of the actual active power of the grid at a given time 
        Units.Watt MTActivePowerL2Unused { get; }

        // Phase C–Active Power –: 32 bit of the read value of the actual active power of the grid at a given time 
        Units.Watt MTActivePowerL3 { get; }

        // Phase C–Active Power unused–: 32 bit of the read value of the actual active power of the grid at a given time 
        Units.Watt MTActivePowerL3Unused { get; }

        // Phase A– Apparent power
        Units.VoltAmps MTApparentPowerL1 { get; }

        // Phase B– Apparent power 
        Units.VoltAmps MTApparentPowerL2 { get; }

        // Phase C– Apparent power 
        Units.VoltAmps MTApparentPowerL3 { get; }

        // Phase A Reactive power 
        Units.VoltAmpsReactive MTReactivePowerL1 { get; }

        // Phase B Reactive power 
        Units.VoltAmpsReactive MTReactivePowerL2 { get; }

        // Phase C Reactive power 
        Units.VoltAmpsReactive MTReactivePowerL3 { get; }

        // Total Active Power– : 32 bit of the read value of the actual active power of the grid at a given time 
        Units.Watt MTTotalActivePower { get; }

        // Total Active Power unused–: 32 bit of the read value of the actual active power of the grid at a given time 
        Units.Watt MTTotalActivePowerUnused { get; }

        // Total Apparent power 
        Units.VoltAmps MTTotalApparentPower { get; }

        // Total Reactive power 
        Units.VoltAmpsReactive MTTotalReactivePower { get; }

        // Total Reactive power unused 
        Units.VoltAmpsReactive MTTotalReactivePowerUnused { get; }

        // Phase-A Power factor 
        decimal PhaseL1PowerFactor { get; }

        // Phase-B Power factor 
        decimal PhaseL2PowerFactor { get; }

        // Phase-C Power factor 
        decimal PhaseL3PowerFactor { get; }

        // Rssi for communication 
        ushort RSSI { get; }

        // Total power factor 
        decimal TotalPowerfactor { get; }
    }
}
