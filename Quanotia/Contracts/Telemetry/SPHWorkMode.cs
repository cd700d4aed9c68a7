/*
 * Operating source mode: off, grid, off-grid or generator, codes 0 to 3.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum SPHWorkMode : ushort
    {
        Off = 0x0,
        Grid = 0x1,
        OffGrid = 0x2,
        Generator = 0x3
    }
}
