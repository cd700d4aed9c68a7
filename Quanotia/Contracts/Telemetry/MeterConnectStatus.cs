namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// The status of the Grid Meter, used in older GoodWe Hybrid Inverters
    /// </summary>
    public enum MeterConnectStatus : ushort
    {
        /// <summary>
        /// NG is 0, so a zeroed register reads as NG and not OK.
        /// </summary>
        NG = 0x0000,
        OK = 0x0001,
        Reverse = 0x0002,
        CTError = 0x0003
    }
}
