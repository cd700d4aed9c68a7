namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Mode codes, not flags; 255 is a sentinel for Stop after codes 0 to 14.
    /// </summary>
    public enum InverterModeValue : byte
    {
        NoMode = 0,
        Auto = 1,
        ChargeBattery = 2,
        DischargeBattery = 3,
        ImportPower = 4,
        ExportPower = 5,
        Conserve = 6,
        Offgrid = 7,
        Hibernate = 8,
        BuyPower = 9,
        SellPower = 10,
        ForceChargeBattery = 11,
        ForceDischargeBattery = 12,
        Default = 13,
        Unknown = 14,
        Stop = 255
    }
}
