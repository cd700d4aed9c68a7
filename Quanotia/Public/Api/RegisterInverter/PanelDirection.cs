/*
 * Compass directions for panels; None is the default zero value.
 */
namespace Quanotia.Public.Api.RegisterInverter
{
    public enum PanelDirection
    {
        None,
        N,
        E,
        W,
        S,
        NE,
        NW,
        SE,
        SW
    }
}
