/*
 * Band contract that exposes only a fixed active power setting, as a decimal.
 */
namespace Quanotia.Bands.Inverter
{
    public interface IBandESGridSafety : IBand
    {
        decimal FixedActivePower { get; }
    }
}
