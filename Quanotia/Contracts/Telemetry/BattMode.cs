namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Represents the modes that the SOC battery model can use to represent
    /// its current operational status.
    /// </summary>
    public enum BattMode : byte
    {
        /// <summary>
        /// Implicit numbering from 0 with NoBattery as the default, so order must stay stable.
        /// </summary>
        NoBattery,
        StandBy,
        Discharging,
        Charging,
        WaitCharge,
        WaitDischarge
    }
}
