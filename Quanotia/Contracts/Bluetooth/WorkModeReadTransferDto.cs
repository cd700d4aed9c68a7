/*
 * Carries a read-only snapshot of the inverter and batteries: work mode and power, BMS presence,
 * hardware model, state of charge and its on-grid and off-grid minimums, battery count, current
 * limits, current and voltage with their spreads, and capacity and energy totals. Every value is
 * set once through the constructor. Newtonsoft serializes each property under the short key in its
 * JsonProperty attribute.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.Telemetry;
using Quanotia.HardwareConfigurations;
using Quanotia.Units;

namespace Quanotia.Contracts.Bluetooth;

public class WorkModeReadTransferDto
{
    public WorkModeReadTransferDto(InverterModeValue? workMode, Watt? workModePowerW, bool hasBms, HardwareModel hardwareModel,
        decimal soc0to1, decimal minOngridSoC0to1, decimal minOffgridSoC0to1, int currentCountOfBatteries, Ampere chargeCurrentLimitMax,
        Ampere dischargeCurrentLimitMax, Ampere current, Ampere currentSpread, Volt voltage, Volt voltageSpread, Capacity totalCapacity, Capacity currentCapacity,
        WattHour currentEnergy, WattHour totalEnergy)
    {
        WorkMode = workMode;
        WorkModePowerW = workModePowerW;
        HasBms = hasBms;
        HardwareModel = hardwareModel;
        // Values are stored as given. The 0.0–1.0 ranges in the summaries are not checked here.
        Soc0To1 = soc0to1;
        MinOngridSoC0To1 = minOngridSoC0to1;
        MinOffgridSoC0To1 = minOffgridSoC0to1;
        CurrentCountOfBatteries = currentCountOfBatteries;
        ChargeCurrentLimitMax = chargeCurrentLimitMax;
        DischargeCurrentLimitMax = dischargeCurrentLimitMax;
        Current = current;
        CurrentSpread = currentSpread;
        Voltage = voltage;
        VoltageSpread = voltageSpread;
        TotalCapacity = totalCapacity;
        CurrentCapacity = currentCapacity;
        CurrentEnergy = currentEnergy;
        TotalEnergy = totalEnergy;
    }

    /// <summary>
    /// The JSON key, not the C# name, is what appears on the wire. Renaming the property leaves the
    /// output unchanged, but changing the key changes what the other side receives.
    /// </summary>
    [JsonProperty("w")]
    public InverterModeValue? WorkMode { get; }

    [JsonProperty("wp")]
    public Watt? WorkModePowerW { get; }

    /// <summary>
    /// true if battery has a BMS
    /// </summary>
    [JsonProperty("b")]
    public bool HasBms { get; }

    [JsonProperty("h")]
    public HardwareModel HardwareModel { get; }

    /// <summary>
    /// State of Charge [0.0-1.0]
    /// </summary>
    [JsonProperty("s")]
    public decimal Soc0To1 { get; }
    /// <summary>
    /// Minimum on-grid limit of SOC [0.0-1.0]
    /// </summary>
    [JsonProperty("m")]
    public decimal MinOngridSoC0To1 { get; }

    /// <summary>
    /// Minimum off-grid state of charge limit [0.0-1.0]
    /// </summary>
    [JsonProperty("mo")]
    public decimal MinOffgridSoC0To1 { get; }
        
    /// <summary>
    /// Keys such as c, ch, cu, cs, cc and ce share prefixes but must stay unique within the class,
    /// because each one names a separate property.
    /// </summary>
    [JsonProperty("c")]
    public int CurrentCountOfBatteries { get; }

    [JsonProperty("ch")]
    public Ampere ChargeCurrentLimitMax { get; }

    [JsonProperty("d")]
    public Ampere DischargeCurrentLimitMax { get; }

    [JsonProperty("cu")]
    public Ampere Current { get; }

    [JsonProperty("cs")]
    public Ampere CurrentSpread { get; }

    /// <summary>
    /// Voltage and VoltageSpread, like Current and CurrentSpread, are separate keys ("v"/"vs" and
    /// "cu"/"cs") and carry independent values.
    /// </summary>
    [JsonProperty("v")]
    public Volt Voltage { get; }
    
    [JsonProperty("vs")]
    public Volt VoltageSpread { get; }
    
    [JsonProperty("t")]
    public Capacity TotalCapacity { get; }

    [JsonProperty("cc")]
    public Capacity CurrentCapacity { get; }

    [JsonProperty("ce")]
    public WattHour CurrentEnergy { get; }

    [JsonProperty("te")]
    public WattHour TotalEnergy { get; }
}
