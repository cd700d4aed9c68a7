namespace Quanotia.Contracts.Api.OperatingEnvelopes
{
    /// <summary>
    /// Identifies the operating-envelope constraint written into an SG schedule: combined when a
    /// network-level limit is present, independent when only site-level limits are.
    /// </summary>
    public enum ModbusConstraintId
    {
        SGIndependentSoftLimits = 0,
        SGCombinedSoftLimits = 1
    }
}
