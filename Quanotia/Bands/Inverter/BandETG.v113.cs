namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// BSD-PVonGrid-GUI Deviceinformation GXBBG3.0
    /// </summary>
    public interface IBandETG : IBand
    {
        /// <summary>
        /// Set fixed active power
        /// Percentage
        /// </summary>
        decimal FixedActivePower { get; }

    }
}
