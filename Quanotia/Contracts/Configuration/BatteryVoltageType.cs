namespace Quanotia.Contracts.Configuration
{
    /// <summary>
    /// Used to discriminate between HV (&gt; 60V) and LV (&lt; 60V) systems.
    /// </summary>
    public enum BatteryVoltageType
    {
        Unknown,
        HV,
        LV
    }
}
