/*
 * Flag set of demand response modes DRM0 to DRM8, one per bit from bit 0 to bit 8. NoMode (0)
 * means none is active, and modes combine, for example DRM1 | DRM5 = 0x0022.
 */
using System;

namespace Quanotia.Contracts.Dred
{
    [Flags]
    public enum DredMode
    {
        NoMode = 0,
        DRM0 = 0x0001,
        DRM1 = 0x0002,
        DRM2 = 0x0004,
        DRM3 = 0x0008,
        DRM4 = 0x0010,
        DRM5 = 0x0020,
        DRM6 = 0x0040,
        DRM7 = 0x0080,
        DRM8 = 0x0100
    }
}
